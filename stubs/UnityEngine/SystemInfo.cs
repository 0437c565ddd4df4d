// Stand-in for the Unity engine: SystemInfo, this machine's identity.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        // Stable for this machine and user, as the engine's desktop identifier is.
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }

        public static string deviceName { get { return Environment.MachineName; } }

        public static string deviceModel { get { return "PC"; } }
    }
}
