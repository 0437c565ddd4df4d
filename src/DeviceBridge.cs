// Stand-in for the game's device bridge: forwards to the native plug-in of the phone. This
// platform has none, so the native web cache and the notification-settings dialog do not exist.
public class DeviceBridge : ServiceBaseMonoBehaviour, IDeviceBridgeService
{
    public DeviceBridge Bridge
    {
        get { return this; }
    }

    /// <summary>Empties the native web cache; there is none here.</summary>
    public void ClearDeviceCache()
    {
        UnityEngine.Debug.Log("DeviceBridge: no native web cache to clear");
    }

    /// <summary>Asks the native side to offer notification settings; there is none here.</summary>
    public void ShowNotificationDialog()
    {
        UnityEngine.Debug.Log("DeviceBridge: no native notification dialog");
    }
}
