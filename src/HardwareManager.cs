// Stand-in for the game's hardware manager: the device checks the loaders ask for. Whether the
// device is a low-memory one comes from HardwareInfo.
public class HardwareManager
{
    private static readonly HardwareManager _instance = new HardwareManager();

    public static HardwareManager Instance
    {
        get { return _instance; }
    }

    public bool IsLowDevice
    {
        get { return HardwareInfo.IsLowDevice(); }
    }
}
