// Push notification handler: no platform here delivers push
// notifications, so the app is never launched from one.
public static class PushNotificationHandler
{
    /// <summary>The notification the app was launched from; null when none.</summary>
    public static PushNotificationInfo GetLaunchPushNotificationInfo()
    {
        return null;
    }
}
