// Stand-in for the game's resource store: prefabs and shared assets by name. An asset added by
// name is handed out as it is; any other name is read with Resources.Load (a prefab the project
// does not ship is the engine stand-in's blank placeholder). Callbacks run at once.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class ResourceStorage
{
    private static readonly ResourceStorage _instance = new ResourceStorage();
    private readonly Dictionary<string, Object> _added = new Dictionary<string, Object>();
    private readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();
    private readonly Dictionary<string, int> _uses = new Dictionary<string, int>();

    public static ResourceStorage Instance
    {
        get { return _instance; }
    }

    public void AddResources(string name, Object asset)
    {
        _added[name] = asset;
    }

    public bool AssetExists(string name)
    {
        return _added.ContainsKey(name) || _loaded.ContainsKey(name) || Resources.Load(name) != null;
    }

    public T Get<T>(string name) where T : Object
    {
        T asset = Find<T>(name);
        if (asset == null)
            throw new KeyNotFoundException("Resource not found: " + name);
        return asset;
    }

    public void Get<T>(string name, Action<T> onLoaded, bool keep = true) where T : Object
    {
        onLoaded(Get<T>(name));
    }

    public void Get(string name, Action<Object> onLoaded)
    {
        onLoaded(Get<Object>(name));
    }

    public void Get<T>(string name, object owner, Action<T> onLoaded, bool keep = true) where T : Object
    {
        onLoaded(Get<T>(name));
    }

    /// <summary>As above; with orNull a name that has no asset hands the callback null instead of throwing.</summary>
    public void Get<T>(string name, object owner, Action<T> onLoaded, bool keep, bool orNull) where T : Object
    {
        T asset = Find<T>(name);
        if (asset == null && !orNull)
            throw new KeyNotFoundException("Resource not found: " + name);
        onLoaded(asset);
    }

    /// <summary>Hands the asset to the callback, or null when there is none.</summary>
    public void GetUnsafe<T>(string name, Action<T> onLoaded) where T : Object
    {
        onLoaded(Find<T>(name));
    }

    public void ReleaseResourceByKey(string name)
    {
        _uses.Remove(name);
    }

    public void Unload(string name)
    {
        _loaded.Remove(name);
        _uses.Remove(name);
    }

    public void ClearCounters()
    {
        _uses.Clear();
    }

    /// <summary>Drops loaded assets nothing has asked for since the counters were cleared.</summary>
    public void ClearUnused()
    {
        foreach (string name in new List<string>(_loaded.Keys))
        {
            if (!_uses.ContainsKey(name))
                _loaded.Remove(name);
        }
    }

    private T Find<T>(string name) where T : Object
    {
        int uses;
        _uses.TryGetValue(name, out uses);
        _uses[name] = uses + 1;
        Object asset;
        if (_added.TryGetValue(name, out asset) && asset)
            return asset as T;
        if (_loaded.TryGetValue(name, out asset) && asset is T && asset)
            return (T)asset;
        T loaded = Resources.Load<T>(name);
        if (loaded != null)
            _loaded[name] = loaded;
        return loaded;
    }
}
