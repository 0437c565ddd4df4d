// The game's log tag names, as DebugLogs.D takes them.
public static class LogTag
{
    public const string Common = "Common";
}
