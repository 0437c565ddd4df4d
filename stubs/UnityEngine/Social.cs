// Stand-in for the Unity engine: the social platform API; on this machine the local user is never signed in, so reports fail.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static readonly ILocalUser sLocalUser = new NotSignedInUser();

        public static ILocalUser localUser
        {
            get { return sLocalUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (callback != null)
                callback(false);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (callback != null)
                callback(false);
        }

        private class NotSignedInUser : ILocalUser
        {
            public string userName { get { return string.Empty; } }
            public string id { get { return "0"; } }
            public bool isFriend { get { return false; } }
            public UserState state { get { return UserState.Offline; } }
            public Texture2D image { get { return null; } }
            public bool authenticated { get { return false; } }

            /// <summary>
            /// This always fails. Unity's own local social platform, which is used when no other
            /// platform is set, signs the user in at once and reports success.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                if (callback != null)
                    callback(false);
            }
        }
    }
}
