// Caching loader: assets loaded from Resources by name and kept (up to a capacity, the oldest dropped first) until disposed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CachingLoader<T> : IDisposable where T : UnityEngine.Object
{
	private readonly int _capacity;
	private readonly Dictionary<string, T> _cache = new Dictionary<string, T>();
	private readonly Queue<string> _order = new Queue<string>();

	public CachingLoader(int capacity)
	{
		_capacity = capacity;
	}

	public T Get(string path)
	{
		T asset;
		if (_cache.TryGetValue(path, out asset))
			return asset;
		asset = Resources.Load<T>(path);
		if (_cache.Count >= _capacity)
			_cache.Remove(_order.Dequeue());
		_cache[path] = asset;
		_order.Enqueue(path);
		return asset;
	}

	public void Dispose()
	{
		_cache.Clear();
		_order.Clear();
	}
}
