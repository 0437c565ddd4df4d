// Log tags: the names DebugLogs.D prints before a message.
public static class DebugTags
{
    public const string Common = "Common";
    public const string Resources = "Resources";
    public const string Request = "Request";
    public const string Social = "Social";
}
