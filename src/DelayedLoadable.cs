// Delayed loadable: an item (a texture, say) loaded for a key (a user); Loaded turns true when the load has ended, Item stays null if it failed.
using Parsing;

public class DelayedLoadable<TKey, TItem> : INotifyingEntity, IDelayedLoadable
{
    public DelayedLoadable(TKey key)
    {
        Key = key;
    }

    public TKey Key { get; private set; }

    public TItem Item { get; set; }

    public bool Loaded { get; set; }
}
