// Model interfaces: a model or service whose state Clear resets.
public interface IClearable
{
    void Clear();
}
