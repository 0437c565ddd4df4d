// Push notification info: the type of the notification the app was launched from.
public class PushNotificationInfo
{
    public PushNotificationInfo(string type)
    {
        Type = type;
    }

    public string Type { get; private set; }
}
