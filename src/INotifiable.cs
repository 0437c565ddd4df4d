/// <summary>
/// Declares one method for receiving a NotificationCenter.Notification.
/// </summary>
public interface INotifiable
{
	void Notify(NotificationCenter.Notification notification);
}
