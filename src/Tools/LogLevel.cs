// Log level: DebugLogs.D logs a message when ShowLevel is at or above its level.
namespace Tools
{
    public enum LogLevel
    {
        None = 0,
        Errors = 1,
        Warnings = 2,
        Info = 3,
        All = 4
    }
}
