// Stand-in for the Unity engine: wires a script added to a placeholder prefab as the missing prefab would have (blank widgets),
// and gives a placeholder the game scripts and named children the code asks of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Placeholders
    {
        // How deep blank widgets may nest under a placeholder (a view, its sub-views, their rows, their widgets).
        private const int MaxDepth = 4;

        // Each stored field of a game script that is still empty gets what a prefab would hold:
        // a blank child object (with the component), an empty string, array or list; a field the prefab's
        // shipped content names gets what it names (PrefabContent).
        internal static void Fill(Component c, int depth)
        {
            JsonElement content = PrefabContent.Values(c);
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Cloner.Stored(f) || PrefabContent.Names(content, f.Name)) continue;
                    object value = f.GetValue(c);
                    Component enclosing;
                    Type ft = f.FieldType;
                    if (value != null && !(value is Object && !(Object)value)) continue;
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                    else if (depth < MaxDepth && ft == typeof(GameObject)) f.SetValue(c, Child(c.gameObject, f.Name, depth));
                    else if (ft.Assembly != typeof(Object).Assembly && typeof(Component).IsAssignableFrom(ft) && (enclosing = Enclosing(c.gameObject, ft)) != null) f.SetValue(c, enclosing);
                    else if (depth < MaxDepth && typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !ft.ContainsGenericParameters)
                    {
                        GameObject child = Child(c.gameObject, f.Name, depth);
                        f.SetValue(c, child.mComponents.Find(ft.IsInstanceOfType) ?? child.AddComponent(ft));
                    }
                }
            }
            PrefabContent.Apply(c, content);
        }

        // A reference to the kind of script an enclosing object holds (a page's dialog) is that script.
        private static Component Enclosing(GameObject go, Type type)
        {
            for (Transform t = go.transform.mParent; t != null; t = t.mParent)
                foreach (Component c in t.gameObject.mComponents)
                    if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        // A placeholder holds the game script asked of it, as the missing prefab would have; an animated
        // one (a camera's intro) has its Animation, with a blank default clip.
        internal static Component Script(GameObject go, Type type)
        {
            if (go.mPlaceholderDepth >= 0 && type == typeof(Animation))
            {
                Animation animation = go.AddComponent<Animation>();
                animation.clip = new AnimationClip();
                animation.clip.name = go.name;
                return animation;
            }
            return go.mPlaceholderDepth >= 0 && IsGameScript(type) ? go.AddComponent(type) : null;
        }

        // ... a blank widget (not a prefab's root) the script asked of its children (a button's label), on a blank child
        // (a view with a prefab of its own, a list's row, is only ever made from that prefab) ...
        internal static Component ChildScript(GameObject go, Type type)
        {
            if (go.mPlaceholderDepth < 1 || go.mPlaceholderDepth >= MaxDepth || !IsGameScript(type)
                || Array.Exists(type.GetCustomAttributes(true), a => a.GetType().Name == "PlatformSpecificViewAttribute"))
                return null;
            return Child(go, type.Name, go.mPlaceholderDepth).AddComponent(type);
        }

        // A script of the game's own that can be added (not the engine's, not abstract or open generic).
        private static bool IsGameScript(Type type)
        {
            return type.Assembly != typeof(Object).Assembly && typeof(Component).IsAssignableFrom(type)
                && !type.IsAbstract && !type.ContainsGenericParameters;
        }

        // ... and the named child asked of it (a blank one).
        internal static Transform NamedChild(GameObject go, string name)
        {
            return go.mPlaceholderDepth >= 0 && go.mPlaceholderDepth < MaxDepth ? Child(go, name, go.mPlaceholderDepth).transform : null;
        }

        // A widget of a prefab is a UI object: it has a RectTransform. A child the prefab's content names is the one wired.
        internal static GameObject Child(GameObject parent, string name, int depth)
        {
            foreach (Transform t in parent.transform.mChildren)
                if (t.name == name && t.gameObject.mContent.ValueKind == JsonValueKind.Object) return t.gameObject;
            GameObject child = new GameObject(name, parent.mIsAsset);
            child.mPlaceholderDepth = depth + 1;
            child.AddComponent<RectTransform>();
            child.transform.SetParent(parent.transform, false);
            return child;
        }
    }
}
