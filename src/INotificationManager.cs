/// <summary>
/// Creates and removes notifications keyed by type, object id and title, and reacts to external
/// pause changes.
/// </summary>
public interface INotificationManager : IModelService, IServiceBase {
    int MakeNotification(NotificationType type, int objectId, string objTitle, double time);

    void RemoveNotification(NotificationType type, int objectId, string objTitle);

    void ExternalPauseChanged(bool paused);
}
