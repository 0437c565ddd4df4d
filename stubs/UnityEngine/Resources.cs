// Stand-in for the Unity engine: Resources, assets read from the repository's Resources/ folder (text and data files as TextAssets);
// a prefab loads as a placeholder GameObject, blank unless the project ships its content (<path>.prefab.json, see PrefabContent).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static string sRoot;
        private static readonly Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();

        // The Resources folder beside Game.sln, above the player's folder or the working folder.
        private static string Root
        {
            get
            {
                if (sRoot != null) return sRoot;
                foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (File.Exists(Path.Combine(d.FullName, "Game.sln")))
                            return sRoot = Path.Combine(d.FullName, "Resources");
                return sRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
            }
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            Object asset;
            if (sLoaded.TryGetValue(key, out asset) && asset) return asset;
            asset = Read(path, systemTypeInstance);
            if (asset != null) sLoaded[key] = asset;
            return asset;
        }

        private static Object Read(string path, Type type)
        {
            string file = Find(path);
            string name = Path.GetFileName(path);
            string content = Path.Combine(Root, path + ".prefab.json");
            if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(content)) return PrefabContent.Load(name, content);
            if (file != null && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(name, File.ReadAllBytes(file));
            if (type == typeof(TextAsset)) return null;
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                GameObject prefab = new GameObject(name, true);
                prefab.mPlaceholderDepth = 0;
                return prefab;
            }
            // Missing art (a texture, a clip, ...) is a blank one of its kind.
            if (!type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                Object blank = (Object)Activator.CreateInstance(type);
                blank.name = name;
                return blank;
            }
            return null;
        }

        // The file at the path, with whatever extension it has.
        private static string Find(string path)
        {
            string full = Path.Combine(Root, path);
            if (File.Exists(full)) return full;
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
            foreach (string f in files) if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full) && !f.EndsWith(".meta")) return f;
            return null;
        }

        // An editor-only call: a player loads nothing through it.
        public static Object LoadAssetAtPath(string assetPath, Type type) { return null; }

        // Loaded assets go; the next Load reads them afresh.
        public static AsyncOperation UnloadUnusedAssets()
        {
            sLoaded.Clear();
            return new AsyncOperation();
        }
    }
}
