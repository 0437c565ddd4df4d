// Stand-in for the phone's push notification service (IRemoteNotificationService). This machine
// has no push service: it gives no device token and registers nothing.
using System;

public class DeviceRemoteNotifications : ServiceBase, IRemoteNotificationService
{
    public void RegisterForRemoteNotifications() { }
    public void UnregisterForRemoteNotifications() { }
    public string GetToken() { return string.Empty; }
    public void InitScene(Action callComplete) { callComplete(); }
}
