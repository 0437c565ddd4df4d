// Instantiator service: makes copies of prefabs, grouped under named root objects.
using UnityEngine;

public class Instantiator : ServiceBase
{
    private static Instantiator sInstance;

    public static Instantiator Instance
    {
        get { return sInstance ?? (sInstance = new Instantiator()); }
    }

    // The copy is placed under the root object named _group, which is made on first use.
    public GameObject Instantiate(string _group, Object _prefab, Vector3 _position, Quaternion _rotation)
    {
        GameObject root = GameObject.Find(_group) ?? new GameObject(_group);
        return Instantiate(root.transform, _prefab, _position, _rotation);
    }

    public GameObject Instantiate(Transform _parent, Object _prefab, Vector3 _position, Quaternion _rotation)
    {
        GameObject result = InstantiateAtRoot(_prefab, _position, _rotation);
        if (result != null)
            result.transform.parent = _parent;
        return result;
    }

    public GameObject InstantiateAtRoot(Object _prefab, Vector3 _position, Quaternion _rotation)
    {
        return Object.Instantiate(_prefab, _position, _rotation) as GameObject;
    }
}
