// Stand-in for the Unity engine: StackTraceUtility, stack traces as text.
using System;

namespace UnityEngine
{
    public static class StackTraceUtility
    {
        public static string ExtractStackTrace() { return Environment.StackTrace; }

        public static string ExtractStringFromException(object exception) { return exception == null ? "" : exception.ToString(); }
    }
}
