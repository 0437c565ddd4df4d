// Stand-in for the game's Android native bridge (device and advertising ids): there is no Android
// here, so both ids are empty, as on a platform that has none.
public static class NativeAndroidProvider
{
    public static string AndroidDeviceId
    {
        get { return string.Empty; }
    }

    public static string AdvertisingId
    {
        get { return string.Empty; }
    }
}
