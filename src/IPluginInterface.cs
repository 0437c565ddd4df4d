/// <summary>
/// Native plugin bridge with string callbacks for identifiers, the device token, the rate-us
/// result, buffered input, button cancel and accept, and memory warnings, plus yes/no and OK alerts
/// whose close is reported as a bool.
/// </summary>
internal interface IPluginInterface {
    void IdentifiersReturn(string identififersString);
    void WriteDeviceToken(string deviceToken);
    void HandleRateUsResult(string rateUsResult);
    void PutStringIntoBuffer(string inputString);
    bool FacebookAppInstalled { get; }
    void Canceled(string buttonId);
    void Accepted(string buttonId);
    void ShowYesNoAlert(string title, string message, string yesButtonText, string noButtonText, System.Action<bool> onDialogClose);
    void ShowOkAlert(string title, string message, string yesButtonText, System.Action<bool> onDialogClose);
    void HandleMemoryWarning(string param);
}
