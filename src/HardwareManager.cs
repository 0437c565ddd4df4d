// Hardware manager: the device checks the boot and the loaders ask for.
// Whether the device is a low-memory one comes from HardwareInfo. This platform has no native
// hardware test and no OS version of a phone, and its network is reached directly.
using System;

public class HardwareManager
{
    private static readonly HardwareManager _instance = new HardwareManager();
    private INativeDialogManager mDialogManager;

    public static HardwareManager Instance
    {
        get { return _instance; }
    }

    public bool IsLowDevice
    {
        get { return HardwareInfo.IsLowDevice(); }
    }

    /// <summary>No phone OS here: version 0.</summary>
    public int OperatingSystemVersion
    {
        get { return 0; }
    }

    /// <summary>The dialogs of the checks go through this manager.</summary>
    public void SetManager(INativeDialogManager dialogManager)
    {
        mDialogManager = dialogManager;
    }

    /// <summary>Runs the device test, then calls onPassed; a low-memory device is logged.</summary>
    public void RunFullTest(Action onPassed)
    {
        DebugLogs.D.Log("Common", "Hardware test: " + (IsLowDevice ? "low device" : "passed"));
        onPassed();
    }

    /// <summary>Calls onConnected once the network is there: without it, a dialog asks to retry.</summary>
    public void CheckInternetConnection(Action onConnected)
    {
        if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() || mDialogManager == null)
        {
            onConnected();
            return;
        }
        mDialogManager.ActionListener.ShowOkDialog(string.Empty, Locale.Instance.GetString("internetConnectionLostMessage"), "OK",
            _result => CheckInternetConnection(onConnected));
    }
}
