// Stand-in for the game's GameObject helpers: the object's path in the scene, "Root/Child/Leaf".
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
}
