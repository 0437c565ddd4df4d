// Stand-in for the Unity engine: Application, a desktop player (platform, data folders, log listeners, levels).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static LogCallback sLegacyHandler;
        private static bool sInLog;
        private static string sPersistentDataPath;

        public static event LogCallback logMessageReceived;

        public static void RegisterLogCallback(LogCallback handler) { sLegacyHandler = handler; }

        /// <summary>The player quits: its scripts are told (OnApplicationQuit).</summary>
        public static void Quit() { EngineLoop.Quit(); }

        internal static bool HasLogListeners { get { return !sInLog && (sLegacyHandler != null || logMessageReceived != null); } }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            if (sInLog) return;
            sInLog = true;
            try
            {
                if (sLegacyHandler != null) sLegacyHandler(condition, stackTrace, type);
                if (logMessageReceived != null) logMessageReceived(condition, stackTrace, type);
            }
            finally { sInLog = false; }
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }

        public static bool isPlaying { get { return true; } }

        public static bool isWebPlayer { get { return false; } }

        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        // The player's own folder.
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        // A folder on this machine; PERSISTENT_DATA_PATH in the environment picks another.
        public static string persistentDataPath
        {
            get
            {
                if (sPersistentDataPath == null)
                {
                    string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(path))
                        path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Game");
                    Directory.CreateDirectory(path);
                    sPersistentDataPath = path;
                }
                return sPersistentDataPath;
            }
        }

        public static string loadedLevelName { get; private set; } = "";

        // A desktop player has no browser page around it: the call goes nowhere.
        public static void ExternalCall(string functionName, params object[] args) { }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        // Loads an empty level: every object not kept with DontDestroyOnLoad goes, the rest hear OnLevelWasLoaded.
        public static void LoadLevel(string name)
        {
            EngineLoop.DestroyScene(false);
            loadedLevelName = name;
            EngineLoop.Broadcast("OnLevelWasLoaded", 0);
        }
    }
}
