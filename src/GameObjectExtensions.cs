// GameObject helpers: the object's path in the scene, "Root/Child/Leaf"; putting a new object under a parent.
using UnityEngine;

public static class GameObjectExtensions
{
    public static string GetUiPath(this GameObject gameObject)
    {
        string path = gameObject.name;
        for (Transform parent = gameObject.transform.parent; parent != null; parent = parent.parent)
            path = parent.name + "/" + path;
        return path;
    }

    /// <summary>Puts the object under the parent, at its origin, unrotated and unscaled, on the parent's layer; returns the object.</summary>
    public static GameObject Init(this GameObject gameObject, GameObject parent)
    {
        Transform transform = gameObject.transform;
        transform.SetParent(parent.transform, false);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        gameObject.layer = parent.layer;
        return gameObject;
    }
}
