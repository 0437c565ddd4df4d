/*
 * Wraps file and platform access. TextReadWriteEditor reads and writes one text file under the
 * working directory and shares the path it builds on read. HardwareInfo calls Android Java classes
 * through AndroidJavaClass for wake locks, an id and the clipboard. It also caches a device
 * identifier and a low-memory flag in static fields and requests a push token.
 */
using System;
using UnityEngine;
using Garsatia.SocialManagement;

public class TextReadWriteEditor {
    
    private string relativePath = string.Empty;
    private string file = string.Empty;
    private string fullPath = string.Empty;

    /// <summary>
    /// Only stores the path parts; the full path is built on the first ReadJson call.
    /// </summary>
    public TextReadWriteEditor(string _relativePath, string  _file) {
        relativePath = _relativePath;
        file = _file;
    }


    public string ReadJson() {

        // The path is built by plain concatenation, so relativePath must carry its own separators;
        // WriteJson reuses this field, so ReadJson must run first.
        fullPath = System.IO.Directory.GetCurrentDirectory() + relativePath + file;
        string json = string.Empty;

        try {

            using (System.IO.StreamReader sr = new System.IO.StreamReader(fullPath)) {
                json = sr.ReadToEnd();
            }
        } catch (System.Exception getJSON) {
            System.Console.WriteLine("The file could not be read:");
            System.Console.WriteLine(getJSON.Message);
        }

        return json;
    }

    public void WriteJson(string jsonText) {

        try {
           using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fullPath)) {
                sw.Write(jsonText);  
            }
        } catch (System.Exception getJSON) {
            System.Console.WriteLine("The file could not be read:");
            System.Console.WriteLine(getJSON.Message);
        }
    }

}

public class HardwareInfo {
 
    static private string _macAddress = null;

    public static void OpenURL(string _url) {
        Application.OpenURL(_url);
    }

    public static void WakeLock()
    {
        try
        {
            using (var pluginClass = new AndroidJavaClass("com.dorralin.dw.utils.android.PowerUtil"))
            {
                pluginClass.CallStatic("WakeLock");
            }
        }
        catch (Exception ex)
        {
            DebugLogs.D.LogException("PLUGIN", ex);
        }
    }

    public static void WakeUnlock()
    {
        try
        {
            using (var pluginClass = new AndroidJavaClass("com.dorralin.dw.utils.android.PowerUtil"))
            {
                pluginClass.CallStatic("WakeUnlock");
            }
        }
        catch(Exception ex)
        {
            DebugLogs.D.LogException("PLUGIN", ex);
        }
    }

    public static string ReturnMacAddress() {
        // The value is computed once and cached in _macAddress; later calls return it directly.
        if (string.IsNullOrEmpty(_macAddress))
        {
            _macAddress = string.Empty;
            try
            {
                using (var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // Asks the current Android activity for the wifi system service and reads the
                    // address from its connection info.
                    var WifiManager = activity.Call<AndroidJavaObject>("getSystemService", "wifi");
                    _macAddress = WifiManager.Call<AndroidJavaObject>("getConnectionInfo").Call<string>("getMacAddress");
                    WifiManager.Dispose();
                }
            }
            catch (Exception ex)
            {
                DebugLogs.D.LogException("PLUGIN", ex);
            }
            finally
            {
                // Runs even when the lookup threw, so an empty or missing address falls back to
                // Unity's device unique identifier.
                if (string.IsNullOrEmpty(_macAddress))
                {
                    _macAddress = SystemInfo.deviceUniqueIdentifier;
                }
            }
        }
        return _macAddress;
    }

    public static string ReturnOdin()
    {
        try
        {
            using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.dorralin.dw.utils.android.AndroidIdUtil"))
            {
                return pluginClass.CallStatic<string>("getODIN");
            }
        }
        catch (Exception ex)
        {
            DebugLogs.D.LogException("PLUGIN", ex);
        }

        // When the plugin call throws, the literal text null is returned rather than a null
        // reference.
        return "null";
    }

    public static void CopyToClipboard(string _info) {
        AndroidJavaObject pluginClass = new AndroidJavaObject("com.dorralin.dw.utils.ClipBoardUtil");
        pluginClass.Call("Copy", _info);
        pluginClass.Dispose();
    }

    static private bool mMemInited = false;
    static private bool mIsLow = false;
    /// <summary>
    /// Determines whether this instance is low device.
    /// </summary>
    /// <returns><c>true</c> if this instance is low device; otherwise, <c>false</c>.</returns>
    public static bool IsLowDevice() {
        // Computed once: mMemInited is set before the check, so if the utility is missing, the
        // flag stays false on every later call.
        if (mMemInited) return mIsLow;
        mMemInited = true;
        if (AndroidResourcesUsageUtility.Instance != null) {
            double size = AndroidResourcesUsageUtility.Instance.GetAvailableMemory();
            double Mb = size / 1024 / 1024;
            // Size is in bytes. For example, 200 MB free gives true and 500 MB gives false, while
            // a size of zero or less counts as unknown and gives false.
            mIsLow = (Mb < 300) && (size > 0);
            UserEventLog.LogEvent(UserEventType.custom_evt, null, new string[] { mIsLow ? "low_device" : "high_device" });
            // The switch event and the stored preference update happen only when the is_low_device
            // key exists and its stored flag differs from the new result.
            if (PlayerPrefs.HasKey ("is_low_device") && mIsLow != PlayerPreferences.IsLowDevice) 
			{
				UserEventLog.LogEvent(UserEventType.custom_evt, null, new string[] {mIsLow ? "switched_to_low_device" : "switched_to_high_device"});
                PlayerPreferences.IsLowDevice = mIsLow;
			}

            DebugLogs.D.Log("Common", "Free Mem SIZE:" + (size / 1024) + "kb. " + Mb + "Mb");
            
        }
        return mIsLow;
    }

    public static void SetToken(IServiceContainer container)
    {
        DebugLogs.D.Log("Push", "SetToken : " + (string.IsNullOrEmpty(PlayerPreferences.PushNotificationsToken) ? "none" : "set"));
        // The token is fetched and registration is requested only when no token is stored yet;
        // registration still runs if fetching the token threw.
        if (string.IsNullOrEmpty(PlayerPreferences.PushNotificationsToken))
        {
            try{
                PlayerPreferences.PushNotificationsToken = container.Use<IRemoteNotificationService>().GetToken();
            }
            catch(Exception ex)
            {
                DebugLogs.D.LogError("Common", ex);
            }
            //If no token -> get it.
            container.Use<IRemoteNotificationService>().RegisterForRemoteNotifications();
        }
    }
}
