// Stand-in for NGUI: NGUITools, helpers that act on the GameObject tree and on widget depths.
using UnityEngine;

public static class NGUITools
{
    /// <summary>Activates or deactivates the object; an object activated with all its children inactive gets them activated too.</summary>
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null) return;
        if (!state)
        {
            go.SetActive(false);
            return;
        }
        go.SetActive(true);
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; ++i)
        {
            if (t.GetChild(i).gameObject.activeSelf) return;
        }
        for (int i = 0; i < t.childCount; ++i) SetActive(t.GetChild(i).gameObject, true);
    }

    public static bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    public static bool GetActive(Behaviour mb)
    {
        return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
    }

    /// <summary>A copy of the prefab (or a new empty object) under the parent, at its origin, on its layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject();
        Attach(parent, go);
        return go;
    }

    /// <summary>A new object under the parent with a T on it.</summary>
    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        Attach(parent, go);
        return go.AddComponent<T>();
    }

    /// <summary>Destroys the object at the end of the frame; a GameObject leaves its parent at once.</summary>
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    /// <summary>One above the highest depth of the widgets under the object.</summary>
    public static int CalculateNextDepth(GameObject go)
    {
        int depth = -1;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>()) depth = Mathf.Max(depth, w.depth);
        return depth + 1;
    }

    /// <summary>Raises the depth of the panels under the object (returns 1) or, with no panel, of its widgets (returns 2).</summary>
    public static int AdjustDepth(GameObject go, int adjustment)
    {
        if (go == null) return 0;
        if (go.GetComponent<UIPanel>() != null)
        {
            foreach (UIPanel p in go.GetComponentsInChildren<UIPanel>(true)) p.depth += adjustment;
            return 1;
        }
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) w.depth += adjustment;
        return 2;
    }

    private static void Attach(GameObject parent, GameObject go)
    {
        if (parent == null) return;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }
}
