/*
 * Remote notification service for registration, token access and scene setup reported through a
 * completion callback.
 */
using System;

public interface IRemoteNotificationService : IServiceBase {
    void RegisterForRemoteNotifications();
    void UnregisterForRemoteNotifications();
    string GetToken();
    void InitScene(System.Action callComplete);
}
