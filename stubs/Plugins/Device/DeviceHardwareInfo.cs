// Stand-in for the game's device bridge to the phone (IHardwareInfo): identifiers, alerts, the
// rate-us view, wake locks and memory warnings. This machine is no phone: identifiers come from
// HardwareInfo and SystemInfo, alerts are answered as dismissed, native views are not shown.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each alert resolves at once, before its Show call returns: the Show methods store the given
/// callback and then cancel, and Close takes the stored callback and clears it before calling it
/// with false, then raises OnDialogClose. ShowAlert stores no callback, so only a callback left
/// earlier by SetDialogCallback runs.
/// </summary>
public class DeviceHardwareInfo : ServiceBase, IHardwareInfo
{
    private Action<bool> mOnDialogClose;

    public event Action<bool> OnDialogClose;
    // The phone never asks this machine for a reload.
    public event Action<bool> ApplicationNeedReload { add { } remove { } }

    public void OnGui() { }

    public void OpenURL(string _url) { HardwareInfo.OpenURL(_url); }
    public void WakeLock() { }
    public void WakeUnlock() { }
    public string ReturnMacAddress() { return HardwareInfo.ReturnMacAddress(); }
    public string ReturnOdin() { return HardwareInfo.ReturnOdin(); }
    public void CopyToClipboard(string info) { }
    public bool IsLowDevice() { return HardwareInfo.IsLowDevice(); }
    public void NotifyPluginBridgeEnabled() { }
    public void UpdateWarningPrefs() { }
    public void HandleMemoryWarning(string param) { Debug.LogWarning("Memory warning: " + param); }
    public void RegisterMemoryWarning() { }
    public void PutStringIntoBuffer(string inputString) { CopyToClipboard(inputString); }
    public void ShowRateUsDialog() { HandleRateUsResult("later"); }
    public void ClearDeviceCache() { Caching.CleanCache(); }
    public void WriteDeviceToken(string deviceToken) { PlayerPreferences.PushNotificationsToken = deviceToken; }
    public void ShowNotificationDialog() { }

    public void GetIdentifiers(Action<Dictionary<IdentifierType, string>> onIdentifiersAreReady)
    {
        onIdentifiersAreReady(new Dictionary<IdentifierType, string>
        {
            { IdentifierType.Odin, Odin }, { IdentifierType.AdvertisingId, AdvertisingId }, { IdentifierType.Mac, MacAdress }
        });
    }

    public void IdentifiersReturn(string identififersString) { }
    public void HandleRateUsResult(string rateUsResult) { Debug.Log("Rate us: " + rateUsResult); }
    public void OpenRateUsView() { }
    public void SetDialogCallback(Action<bool> onDialogClose) { mOnDialogClose = onDialogClose; }
    public void SetSceneLoadedFlag() { }

    public void ShowOkAlert(string title, string message, string yesButtonText, Action<bool> onDialogClose)
    {
        SetDialogCallback(onDialogClose);
        Canceled(title);
    }

    public void ShowYesNoAlert(string title, string message, string yesButtonText, string noButtonText, Action<bool> onDialogClose)
    {
        SetDialogCallback(onDialogClose);
        Canceled(title);
    }

    public void ShowAlert(string title, string message, string yesButtonText, string noButtonText, IosDialogType type)
    {
        Canceled(title);
    }

    public void Accepted(string buttonId) { Close(true); }
    public void Canceled(string buttonId) { Close(false); }

    private void Close(bool accepted)
    {
        Action<bool> callback = mOnDialogClose;
        mOnDialogClose = null;
        if (callback != null)
            callback(accepted);
        if (OnDialogClose != null)
            OnDialogClose(accepted);
    }

    public string Idfa { get { return string.Empty; } }
    public string Odin { get { return ReturnOdin(); } }
    public string MacAdress { get { return ReturnMacAddress(); } }
    public string AdvertisingId { get { return string.Empty; } }
    public string OperatingSystemExtendedVersion { get { return Environment.OSVersion.VersionString; } }
    public int OperatingSystemVersion { get { return HardwareManager.Instance.OperatingSystemVersion; } }

    public bool RunFullTest() { return true; }
    public bool CheckInternetConnection() { return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable(); }
    public bool FacebookAppInstalled { get { return false; } }
}
