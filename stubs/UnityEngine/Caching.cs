// Stand-in for the Unity engine: Caching, the folder under persistentDataPath that keeps versioned downloads.
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Caching
    {
        private static string Folder { get { return Path.Combine(Application.persistentDataPath, "Cache"); } }

        /// <summary>
        /// Always reports success here, unlike Unity, whose CleanCache returns false when the cache
        /// is in use.
        /// </summary>
        public static bool CleanCache()
        {
            if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
            return true;
        }

        internal static string PathFor(string url, int version)
        {
            Directory.CreateDirectory(Folder);
            byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(url));
            StringBuilder name = new StringBuilder();
            foreach (byte b in hash) name.Append(b.ToString("x2"));
            return Path.Combine(Folder, name + "." + version);
        }
    }
}
