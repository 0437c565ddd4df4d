// Stand-in for the Unity engine: the content of a prefab the project ships as Resources/<path>.prefab.json, read when its
// placeholder is made. A node (the prefab, a child, an item) is a JSON object: each script the object carries, by type name,
// with the values of its fields ("Clickable": {}, "BoxCollider": {"size": [3, 2, 3]}), its named "children" (nodes), its
// "layer" (a name) and its "position". A value follows the field's type: for a list or array, a number is that many blank
// items and an array its items; for a script or GameObject (an item too), a node is the child made for it and a string
// the path of one made before it (a button inside a layout: "mLayout/mInfoButton"); [x, y, z] is a
// vector; an object is a serializable class's values; else a number or a string. Whatever is not named stays blank.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class PrefabContent
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Dictionary<string, Type> sScripts = new Dictionary<string, Type>();

        internal static GameObject Load(string name, string file)
        {
            GameObject prefab = new GameObject(name, true);
            prefab.mPlaceholderDepth = 0;
            Build(prefab, JsonDocument.Parse(File.ReadAllText(file)).RootElement.Clone());
            return prefab;
        }

        // The object's layer, position and children, then its scripts (which Fill wires with the values named).
        private static void Build(GameObject go, JsonElement node)
        {
            go.mContent = node;
            foreach (JsonProperty p in node.EnumerateObject())
            {
                if (p.Name == "layer") go.layer = LayerMask.NameToLayer(p.Value.GetString());
                else if (p.Name == "position") go.transform.localPosition = (Vector3)Value(p.Value, typeof(Vector3), go, p.Name);
                else if (p.Name == "children")
                    foreach (JsonProperty child in p.Value.EnumerateObject()) Build(Placeholders.Child(go, child.Name, go.mPlaceholderDepth), child.Value);
            }
            foreach (JsonProperty p in node.EnumerateObject())
            {
                Type type = char.IsUpper(p.Name[0]) ? ScriptType(p.Name) : null;
                if (type != null && !go.mComponents.Exists(c => type.IsInstanceOfType(c))) go.AddComponent(type);
            }
        }

        // The values the content names for a script on its object (none: default).
        internal static JsonElement Values(Component c)
        {
            JsonElement values;
            return c.mGameObject.mContent.ValueKind == JsonValueKind.Object && c.mGameObject.mContent.TryGetProperty(c.GetType().Name, out values) ? values : default(JsonElement);
        }

        internal static bool Names(JsonElement values, string field)
        {
            JsonElement value;
            return values.ValueKind == JsonValueKind.Object && values.TryGetProperty(field, out value);
        }

        internal static void Apply(Component c, JsonElement values)
        {
            if (values.ValueKind != JsonValueKind.Object) return;
            foreach (JsonProperty p in values.EnumerateObject()) Set(c, p.Name, p.Value, c.mGameObject);
        }

        private static void Set(object target, string name, JsonElement value, GameObject owner)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(target, Value(value, f.FieldType, owner, name));
                    return;
                }
                PropertyInfo p = t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite)
                {
                    p.SetValue(target, Value(value, p.PropertyType, owner, name), null);
                    return;
                }
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        private static object Value(JsonElement value, Type type, GameObject owner, string name)
        {
            bool list = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
            if (type.IsArray || list)
            {
                Type itemType = list ? type.GetGenericArguments()[0] : type.GetElementType();
                int count = value.ValueKind == JsonValueKind.Array ? value.GetArrayLength() : value.GetInt32();
                IList items = list ? (IList)Activator.CreateInstance(type) : Array.CreateInstance(itemType, count);
                for (int i = 0; i < count; i++)
                {
                    object item = Value(value.ValueKind == JsonValueKind.Array ? value[i] : default(JsonElement), itemType, owner, name + i);
                    if (list) items.Add(item);
                    else items[i] = item;
                }
                return items;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject child = value.ValueKind == JsonValueKind.String ? owner.transform.Find(value.GetString()).gameObject : Placeholders.Child(owner, name, owner.mPlaceholderDepth);
                if (value.ValueKind == JsonValueKind.Object) Build(child, value);
                if (type == typeof(GameObject)) return child;
                if (typeof(Transform).IsAssignableFrom(type)) return child.transform;
                return child.mComponents.Find(type.IsInstanceOfType) ?? child.AddComponent(type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object blank = (Object)Activator.CreateInstance(type);
                blank.name = name;
                return blank;
            }
            if (value.ValueKind == JsonValueKind.Undefined) return type.IsValueType ? Activator.CreateInstance(type) : Activator.CreateInstance(type, true);
            if (type == typeof(Vector3)) return new Vector3(value[0].GetSingle(), value[1].GetSingle(), value[2].GetSingle());
            if (value.ValueKind == JsonValueKind.String) return value.GetString();
            if (value.ValueKind == JsonValueKind.Number) return Convert.ChangeType(value.GetDouble(), type);
            object instance = Activator.CreateInstance(type, true);
            foreach (JsonProperty p in value.EnumerateObject()) Set(instance, p.Name, p.Value, owner);
            return instance;
        }

        // A script by its type's name (or full name): the engine's or the game's.
        private static Type ScriptType(string name)
        {
            Type found;
            lock (sScripts)
            {
                if (sScripts.TryGetValue(name, out found)) return found;
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    if (a == typeof(Object).Assembly || Array.Exists(a.GetReferencedAssemblies(), r => r.Name == "UnityEngine"))
                        foreach (Type t in a.GetTypes())
                            if (found == null && (t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t)) found = t;
                if (found == null) throw new TypeLoadException("No script " + name);
                return sScripts[name] = found;
            }
        }
    }
}
