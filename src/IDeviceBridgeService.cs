// Device bridge service: the component that forwards calls to the
// platform's native code.
public interface IDeviceBridgeService : IServiceBase
{
    DeviceBridge Bridge { get; }
}
