// Bundle cache: keeps downloaded bundle bytes as files under
// persistentDataPath/bundles, one file per bundle name and version.
using System.IO;
using UnityEngine;

namespace Network.WebRequestBridge
{
    public class CacheProvider : ServiceBase
    {
        private static string Folder
        {
            get { return Path.Combine(Application.persistentDataPath, "bundles"); }
        }

        private static string FileFor(string name, int version)
        {
            return Path.Combine(Folder, name + "." + version);
        }

        /// <summary>The cached bytes of that version; a negative version takes any cached copy. Null when none.</summary>
        public byte[] GetBytes(string name, int version)
        {
            if (version >= 0)
            {
                string file = FileFor(name, version);
                return File.Exists(file) ? File.ReadAllBytes(file) : null;
            }
            if (!Directory.Exists(Folder))
                return null;
            foreach (string file in Directory.GetFiles(Folder, name + ".*"))
                return File.ReadAllBytes(file);
            return null;
        }

        /// <summary>Stores the bytes as the only cached copy of the name.</summary>
        public void SetBytes(string name, int version, byte[] bytes)
        {
            ClearCache(name);
            Directory.CreateDirectory(Folder);
            File.WriteAllBytes(FileFor(name, version), bytes);
        }

        public void ClearCache(string name)
        {
            if (!Directory.Exists(Folder))
                return;
            foreach (string file in Directory.GetFiles(Folder, name + ".*"))
                File.Delete(file);
        }

        public void ClearCache()
        {
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
        }
    }
}
