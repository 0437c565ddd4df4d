// Old untagged logger: hands each message on to DebugLogs.D.
using System;

public static class D
{
    /// <summary>
    /// Calls that bring no tag of their own are logged under this tag.
    /// </summary>
    private const string TAG = "Common";

    /// <summary>
    /// L and Log make the same call.
    /// </summary>
    public static void L(object message)
    {
        DebugLogs.D.Log(TAG, message);
    }

    public static void Log(object message)
    {
        DebugLogs.D.Log(TAG, message);
    }

    public static void LogWarning(object message)
    {
        DebugLogs.D.LogWarning(TAG, message);
    }

    public static void LogError(object message)
    {
        DebugLogs.D.LogError(TAG, message);
    }

    /// <summary>
    /// These two overloads pass the caller's tag through instead of Common.
    /// </summary>
    public static void LogError(string tag, object message)
    {
        DebugLogs.D.LogError(tag, message);
    }

    public static void LogException(string tag, Exception e)
    {
        DebugLogs.D.LogException(tag, e);
    }
}
