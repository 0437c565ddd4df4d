// Old static registry: the resource loader and the device bridge.
public static partial class Locator
{
    public static ResourceLoader ResLoader
    {
        get { return Get<ResourceLoader>(); }
        set { Set(value); }
    }

    public static DeviceBridge DeviceBridge
    {
        get { return Get<IDeviceBridgeService>() as DeviceBridge; }
        set { Set<IDeviceBridgeService>(value); }
    }
}
