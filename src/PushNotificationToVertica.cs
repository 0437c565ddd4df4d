// Push notification statistics: the launching notification's type as a push event.
public static class PushNotificationToVertica
{
    public static void SendToVertica(PushNotificationInfo info)
    {
        if (info == null)
            return;
        UserEventLog.LogEvent(UserEventType.push, default(float?), info.Type);
    }
}
