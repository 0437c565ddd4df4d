/*
 * Device service contract that also draws through OnGui. It opens URLs, holds and releases wake
 * locks, copies text, detects low-end devices, and exposes device identifiers and operating system
 * versions. Native alerts and the rate-us flow come with string-taking handler methods such as
 * Accepted, Canceled and HandleRateUsResult. GetIdentifiers pairs with IdentifiersReturn, which
 * takes the identifiers as a single string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Provides un/assigned devices features.
/// </summary>
public interface IHardwareInfo : IServiceBase, IGuiDrawer
{
    void OpenURL(string _url);
    void WakeLock();
    void WakeUnlock();

    string ReturnMacAddress();
    string ReturnOdin();

    void CopyToClipboard(string info);
    bool IsLowDevice();

    event Action<bool> OnDialogClose;
    void NotifyPluginBridgeEnabled();
    void UpdateWarningPrefs();
    void HandleMemoryWarning(string param);
    void RegisterMemoryWarning();
    void PutStringIntoBuffer(string inputString);
    void ShowRateUsDialog();
    void ClearDeviceCache();
    void WriteDeviceToken(string deviceToken);
    void ShowNotificationDialog();
    void GetIdentifiers(Action<Dictionary<IdentifierType, string>> onIdentifiersAreReady);
    void IdentifiersReturn(string identififersString);
    void HandleRateUsResult(string rateUsResult);
    void OpenRateUsView();
    void SetDialogCallback(Action<bool> onDialogClose);
    void SetSceneLoadedFlag();
    void ShowOkAlert(string title, string message, string yesButtonText, Action<bool> onDialogClose);
    void ShowYesNoAlert(string title, string message, string yesButtonText, string noButtonText, Action<bool> onDialogClose);
    /// <summary>
    /// Unlike ShowOkAlert and ShowYesNoAlert, ShowAlert takes no close callback and takes an
    /// IosDialogType instead.
    /// </summary>
    void ShowAlert(string title, string message, string yesButtonText, string noButtonText, IosDialogType type);
    void Accepted(string buttonId);
    void Canceled (string buttonId);
    string Idfa { get; }
    string Odin { get; }
    string MacAdress { get; }
    string AdvertisingId { get; }
    string OperatingSystemExtendedVersion { get; }
    /// <summary>
    /// The operating system version is an int here, while the extended version is a string.
    /// </summary>
    int OperatingSystemVersion { get;  }
    event Action<bool> ApplicationNeedReload;
    bool RunFullTest();
    bool CheckInternetConnection();
    bool FacebookAppInstalled { get; }
}
