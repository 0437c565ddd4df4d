// Stand-in for the Unity engine: AssetBundle, named assets from a download; the stand-in's bundle is a zip of files, each a TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private readonly Dictionary<string, Object> mAssets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        // An asset by name (with or without its extension) that is of the type asked for; null if none.
        public Object Load(string name, Type type)
        {
            Object asset;
            if (mAssets.TryGetValue(name, out asset) && type.IsInstanceOfType(asset) && asset) return asset;
            return null;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object asset in mAssets.Values) Destroy(asset);
            mAssets.Clear();
            Destroy(this);
        }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return new AssetBundleCreateRequest(Read(binary)); }

        internal static AssetBundle Read(byte[] data)
        {
            try
            {
                AssetBundle bundle = new AssetBundle();
                using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        if (entry.FullName.EndsWith("/")) continue;
                        MemoryStream content = new MemoryStream();
                        using (Stream s = entry.Open()) s.CopyTo(content);
                        string name = Path.GetFileNameWithoutExtension(entry.FullName);
                        TextAsset asset = new TextAsset(name, content.ToArray());
                        bundle.mAssets[name] = asset;
                        bundle.mAssets[entry.FullName] = asset;
                    }
                return bundle;
            }
            catch (InvalidDataException)
            {
                Debug.LogError("The data is not an asset bundle.");
                return null;
            }
        }
    }
}
