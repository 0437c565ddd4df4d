// GUI framework: the objects views put up for the tutorial to point at,
// by prefab name and key.
using System.Collections.Generic;
using UnityEngine;

public class TutorialObjectRegister
{
    private readonly Dictionary<string, Dictionary<string, GameObject>> _objects =
        new Dictionary<string, Dictionary<string, GameObject>>();

    public void RegisterObject(string prefix, string key, GameObject go)
    {
        Dictionary<string, GameObject> byKey;
        if (!_objects.TryGetValue(prefix ?? string.Empty, out byKey))
            _objects[prefix ?? string.Empty] = byKey = new Dictionary<string, GameObject>();
        byKey[key] = go;
    }

    public void UnregisterObject(string prefix, string key)
    {
        Dictionary<string, GameObject> byKey;
        if (_objects.TryGetValue(prefix ?? string.Empty, out byKey))
            byKey.Remove(key);
    }

    public void UnregisterObjects(string prefix)
    {
        _objects.Remove(prefix ?? string.Empty);
    }

    /// <summary>The object registered under the prefab name and key, or null.</summary>
    public GameObject Find(string prefix, string key)
    {
        Dictionary<string, GameObject> byKey;
        GameObject go;
        return _objects.TryGetValue(prefix ?? string.Empty, out byKey) && byKey.TryGetValue(key, out go) ? go : null;
    }
}
