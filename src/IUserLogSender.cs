/// <summary>
/// Sends a typed user event with data, an optional value and extra strings.
/// </summary>
public interface IUserLogSender
{
	void SendUserEvent(UserEventType _evtType, string _data, float? _value = null, params string[] _params);
}
