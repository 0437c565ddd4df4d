// Key/data pair (bundle versions, battle log entries).
public class Pair<TKey, TData>
{
    public Pair(TKey key, TData data)
    {
        Key = key;
        Data = data;
    }

    public TKey Key { get; private set; }

    public TData Data { get; private set; }
}
