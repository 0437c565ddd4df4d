// User-event requests: the log sender and the authorizer (its session) the
// statistics go out with, and the MD5 digest the event hashes use.

public static class UserEventRequest
{
    public static LogSender LogSender { get; set; }

    public static Authorizer Authorizer { get; private set; }

    public static void Init(Authorizer authorizer)
    {
        Authorizer = authorizer;
    }

    /// <summary>The MD5 of the string's UTF-8 bytes, as 32 lower-case hex digits.</summary>
    public static string GetStringMd5(string value)
    {
        return ToolHelper.Md5Hash(value);
    }
}
