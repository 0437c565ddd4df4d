// ServiceInfoProxy: the entries a server service reported, kept for the views.
using System.Collections.Generic;

public class ServiceInfoProxy<T>
{
    private readonly List<T> _items = new List<T>();

    public int Count
    {
        get { return _items.Count; }
    }

    public void Clear()
    {
        _items.Clear();
    }
}
