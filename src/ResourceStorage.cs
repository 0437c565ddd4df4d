// Resource store: prefabs and shared assets by name. An asset added by
// name is handed out as it is; any other name is read with Resources.Load (a prefab the project
// does not ship is the engine stand-in's blank placeholder). Callbacks run at once.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class ResourceStorage : ServiceBase, IResourceStorage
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

    /// <summary>Every Get form hands null for a name with no asset, as GetUnsafe does; callers check for it.</summary>
    public T Get<T>(string name) where T : Object
    {
        return Find<T>(name);
    }

    public void Get<T>(string name, Action<T> onLoaded, bool keep = true) where T : Object
    {
        onLoaded(Find<T>(name));
    }

    public void Get(string name, Action<Object> onLoaded)
    {
        onLoaded(Find<Object>(name));
    }

    public void Get<T>(string name, object owner, Action<T> onLoaded, bool keep = true) where T : Object
    {
        onLoaded(Find<T>(name));
    }

    /// <summary>With no asset of that name the callback gets null (logged when asked).</summary>
    public void Get<T>(string name, Object owner, Action<T> onLoaded, bool log, bool hasOwner) where T : Object
    {
        T asset = Find<T>(name);
        if (asset == null && log)
            Debug.LogWarning("Resource not found: " + name);
        onLoaded(asset);
    }

    /// <summary>Hands the asset to the callback, or null when there is none.</summary>
    public void GetUnsafe<T>(string name, Action<T> onLoaded) where T : Object
    {
        onLoaded(Find<T>(name));
    }

    /// <summary>Assets here come from the build's resources, which carry no bundle version.</summary>
    public string GetResourceVersion(string name)
    {
        return "-1";
    }

    public string[] LoadedResourcesKeys
    {
        get { return new List<string>(_loaded.Keys).ToArray(); }
    }

    public int ClearResources(IEnumerable<PriteRen.AssetInfo> resources)
    {
        int count = 0;
        foreach (PriteRen.AssetInfo info in resources)
        {
            if (_loaded.Remove(info.Name))
                count++;
        }
        return count;
    }

    public bool IsUsedAssets(IEnumerable<PriteRen.AssetInfo> resources)
    {
        foreach (PriteRen.AssetInfo info in resources)
        {
            if (_uses.ContainsKey(info.Name))
                return true;
        }
        return false;
    }

    public T FixLocalShaders<T>(T source) where T : class
    {
        return source;
    }

    public string GetScriptAsset(string scriptName)
    {
        TextAsset script = Find<TextAsset>(scriptName);
        return script != null ? script.text : null;
    }

    public T Instantiate<T>(string name) where T : Component
    {
        GameObject prefab = Get<GameObject>(name);
        return ((GameObject)Object.Instantiate(prefab)).GetComponent<T>();
    }

    // Callbacks run at once here, so none is ever pending.
    public void ClearAllLoadedResourcesActions()
    {
    }

    public void RemoveCallBacks(string name, Object owner)
    {
    }

    public void Uninit()
    {
        _loaded.Clear();
        _uses.Clear();
    }

    public string GetDebugInfo()
    {
        return "resources loaded: " + _loaded.Count + ", added: " + _added.Count;
    }

    public void ReleaseResourceByKey(string name, bool forceRelease = false)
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
