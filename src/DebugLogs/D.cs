/*
 * Sends tagged log messages to Unity's console, filtered by a shared verbosity threshold. It also
 * lists the children of the UI layers and formats lists and dictionaries as text. Every logging
 * method formats through CreateMessage, so each entry reads "[tag] message" plus a newline. The
 * exception overloads ignore the threshold and also log the UI listing through LogUi, which goes
 * through Log and so shows only when info level passes.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using Tools;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace DebugLogs
{
    public static partial class D
    {
        private const string UNKNOWN_TAG = "UNKNOWN";

        private const string DEVELOPMENT = "DEV";

        /// <summary>
        /// Global threshold read by every filtered method: a message is dropped when ShowLevel
        /// compares below its level's enum value. It is a mutable static, so one assignment changes
        /// verbosity everywhere.
        /// </summary>
        public static LogLevel ShowLevel = LogLevel.All;

        private const string DialogLayerName = "DialogLayer";
        private const string ScreenLayerName = "ScreenLayer";
        private const string DialogLayer3DName = "DialogLayer3D";
        private const string UGuiCanvasName = "UGuiCanvas";

        /// <summary>
        /// Example: tag "Net" with message 42 gives "[Net] 42" followed by Environment.NewLine, and
        /// a null message leaves "[Net] " with the newline.
        /// </summary>
        private static string CreateMessage(string tag, object message)
        {
            return string.Format(
                           "[{0}] {1}{2}",
                           tag,
                           message,
                           Environment.NewLine
                       );
        }

        public static void LogWarning(string tag, object message)
        {
            if (ShowLevel < LogLevel.Warnings)
                return;

            Debug.LogWarning(CreateMessage(tag, message));
        }

        public static void LogError(string tag, object message)
        {
            if (ShowLevel < LogLevel.Errors)
                return;
            // The current stack trace is appended to the message text before tagging, so it
            // appears inside the same "[tag]" entry.
            var msg = message + Environment.NewLine + GetStackTrace();
            Debug.LogError(CreateMessage(tag, msg));
        }

        public static void Log(string tag, object message)
        {
            if (ShowLevel < LogLevel.Info)
                return;

            Debug.Log(CreateMessage(tag, message));
        }

        /// <summary>
        /// The type argument's short name becomes the tag, so Log&lt;Foo&gt;("x") prints "[Foo] x".
        /// </summary>
        public static void Log<T>(object message)
        {
            if (ShowLevel < LogLevel.Info)
                return;

            Debug.Log(CreateMessage(typeof(T).Name, message));
        }

        /// <summary>
        /// The exception is written twice: once as a tagged error with the extracted trace, and
        /// once through Debug.LogException. The UI listing is logged after both.
        /// </summary>
        public static void LogException(string tag, Exception e, Object context)
        {
            string msg = GetStackTrace(e);
            Debug.LogError(CreateMessage("EXCEPTION:" + tag, msg), context);
            Debug.LogException(e);
            LogUi();
        }

        public static void LogException(string tag, Exception e)
        {
            string msg = GetStackTrace(e);
            // Unlike the context overload, this one puts the exception message before the trace.
            Debug.LogError(CreateMessage("EXCEPTION:" + tag, e.Message + "\n" + msg));
            Debug.LogException(e);
            LogUi();
        }

        public static void LogWarning(string tag, object message, Object context)
        {
            if (ShowLevel < LogLevel.Warnings)
                return;

            Debug.LogWarning(CreateMessage(tag, message), context);
        }

        public static void LogError(string tag, object message, Object context)
        {
            if (ShowLevel < LogLevel.Errors)
                return;
            var msg = message + Environment.NewLine + GetStackTrace();
            Debug.LogError(CreateMessage(tag, msg), context);
        }

        public static void Log(string tag, object message, Object context)
        {
            if (ShowLevel < LogLevel.Info)
                return;

            Debug.Log(CreateMessage(tag, message), context);
        }

        public static void LogUi()
        {
            Log("Common", "Current Ui:\n" + GetUi());
        }

        public static string GetUi()
        {
            var sb = new StringBuilder();
            sb.AppendLine();
            ScanChildrenOfGameObject(sb, DialogLayerName);
            ScanChildrenOfGameObject(sb, ScreenLayerName);
            ScanChildrenOfGameObject(sb, DialogLayer3DName);
            ScanChildrenOfGameObject(sb, UGuiCanvasName);
            return sb.ToString();
        }

        public static void LogUiPath(GameObject gameObject)
        {
            string text;
            // ReferenceEquals catches a real null reference first. Unity's overloaded == also
            // treats destroyed objects as null, so the second test only catches objects that still
            // exist in C# but were destroyed.
            if (object.ReferenceEquals(gameObject, null))
                text = "gameObject is null";
            else if (gameObject == null)
                text = "gameObject is dead";
            else
                text = gameObject.GetUiPath();
            Log("Common", text);
        }

       
        /// <summary>
        /// Lists only the direct children of the named object, one per indented line.
        /// GameObject.Find returns only active objects, so an inactive layer is reported as not
        /// found.
        /// </summary>
        private static void ScanChildrenOfGameObject(StringBuilder sb,
            string name)
        {
            var gameObject = GameObject.Find(name);
            if (gameObject != null)
            {
                sb.AppendLine(name + "-----");
                foreach (Transform child in gameObject.transform)
                {
                    sb.AppendLine("    " + child.name);
                }
            }
            else
                sb.AppendLine(name + " not found");
        }

        public static string ToString(object obj)
        {
            if (obj == null)
                return "null";

            // IList is tested before IDictionary, so a type implementing both prints as a list.
            // Arrays also take the list path.
            if (obj is IList)
                return ListToString((IList)obj);

            if (obj is IDictionary)
                return DictionaryToString((IDictionary)obj);

            return obj.ToString();
        }

        public static string ListToString(IList list)
        {
            if (list == null)
                return "null";

            // Null elements print as "null", so a list of 1, null and "a" becomes "{1,null,a}".
            // Elements are not formatted recursively, so a nested list prints through its own
            // ToString.
            var parts = list.Cast<object>().Select(p => p == null ? "null" : p.ToString()).ToArray();

            return "{" + string.Join(",", parts) + "}";
        }

        public static string DictionaryToString(IDictionary dict)
        {
            if (dict == null)
                return "null";

            // Entries are read by key. A null value prints as "null" and the key
            // is printed as is.
            var parts = dict.Keys.Cast<object>().Select(k => "[" + k + "]:" + (dict[k] == null ? "null" : dict[k].ToString())).ToArray();

            return "{" + string.Join(",", parts) + "}";
        }

        private static string GetStackTrace()
        {
            return StackTraceUtility.ExtractStackTrace();
        }

        private static string GetStackTrace(Exception exception)
        {
            return StackTraceUtility.ExtractStringFromException(exception);
        }
    }
}
