// Tagged logger: the call forms that pass the tag as an object and format
// arguments after the message (an empty argument list leaves the message as it is).
namespace DebugLogs
{
    public static partial class D
    {
        public static void Log(object tag, object message, params object[] args)
        {
            Log(tag == null ? UNKNOWN_TAG : tag.ToString(), Format(message, args));
        }

        public static void LogWarning(object tag, object message, params object[] args)
        {
            LogWarning(tag == null ? UNKNOWN_TAG : tag.ToString(), Format(message, args));
        }

        public static void LogError(object tag, object message, params object[] args)
        {
            LogError(tag == null ? UNKNOWN_TAG : tag.ToString(), Format(message, args));
        }

        private static object Format(object message, object[] args)
        {
            return args == null || args.Length == 0 || message == null ? message : string.Format(message.ToString(), args);
        }
    }
}
