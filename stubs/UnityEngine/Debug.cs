// Stand-in for the Unity engine: Debug, writing log lines to the console and to Application's log listeners.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }

        /// <summary>
        /// The context is ignored here, whereas Unity links the log entry to that object.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, message); }

        public static void LogWarning(object message) { Write(LogType.Warning, message); }

        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }

        public static void LogError(object message) { Write(LogType.Error, message); }

        public static void LogError(object message, Object context) { Write(LogType.Error, message); }

        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }

        /// <summary>
        /// Nothing is drawn here, whereas Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

        private static void Write(LogType type, object message) { Write(type, message, null); }

        private static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            if (Application.HasLogListeners) Application.RaiseLog(text, stackTrace ?? StackTraceUtility.ExtractStackTrace(), type);
        }
    }
}
