/// <summary>
/// Platform notification backend: remote registration, token access, a support flag and disposal.
/// </summary>
internal interface INotificationsImplementation {
    void RegisterForRemoteNotifications();
    void UnregisterForRemoteNotifications();
    string GetToken();
    bool IsSupported {get;}

    void Dispose();
}
