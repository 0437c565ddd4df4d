/// <summary>
/// Wraps another session receiver, set through SetSessionReceiver, while exposing the same receiver
/// interface.
/// </summary>
public interface ISessionReceiverDecorator : IHybridSessionReceiver
{
	void SetSessionReceiver(IHybridSessionReceiver _receiver);
}
