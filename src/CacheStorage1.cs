// Bounded cache: at most maxCount entries by key; when full, the entry
// used longest ago leaves and is handed to onRemove (which may free it).
using System;
using System.Collections.Generic;

public class CacheStorage1<T>
{
    private readonly int mMaxCount;
    private readonly Action<T> mOnRemove;
    private readonly Dictionary<string, LinkedListNode<KeyValuePair<string, T>>> mEntries = new Dictionary<string, LinkedListNode<KeyValuePair<string, T>>>();
    private readonly LinkedList<KeyValuePair<string, T>> mOrder = new LinkedList<KeyValuePair<string, T>>();

    public CacheStorage1(int _maxCount, Action<T> _onRemove = null)
    {
        mMaxCount = _maxCount;
        mOnRemove = _onRemove;
    }

    public bool TryGetFromCache(string _key, out T _data)
    {
        LinkedListNode<KeyValuePair<string, T>> node;
        if (_key == null || !mEntries.TryGetValue(_key, out node))
        {
            _data = default(T);
            return false;
        }
        mOrder.Remove(node);
        mOrder.AddLast(node);
        _data = node.Value.Value;
        return true;
    }

    /// <summary>False when the key is cached already (the cached entry stays).</summary>
    public bool TryAddToCache(string _key, T _data)
    {
        if (_key == null || mEntries.ContainsKey(_key) || mMaxCount <= 0)
            return false;
        while (mEntries.Count >= mMaxCount)
            Remove(mOrder.First);
        mEntries[_key] = mOrder.AddLast(new KeyValuePair<string, T>(_key, _data));
        return true;
    }

    public void ClearCache()
    {
        while (mOrder.First != null)
            Remove(mOrder.First);
    }

    private void Remove(LinkedListNode<KeyValuePair<string, T>> _node)
    {
        mOrder.Remove(_node);
        mEntries.Remove(_node.Value.Key);
        if (mOnRemove != null)
            mOnRemove(_node.Value.Value);
    }
}
