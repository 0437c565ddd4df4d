// Stand-in for the game's Android dialog listener: this platform has no native dialogs, so each
// dialog is written to the log and waits, with its callback, until Answer presses a button.
using System;
using Assets.Scripts.Common.Managers;
using UnityEngine;

public class AndroidListener : MonoBehaviour, ICommonListener
{
    private Action<bool> mPending;

    public void ShowOkDialog(string title, string message, string okCaption, Action<bool> callback)
    {
        Show("[" + okCaption + "]", title, message, callback);
    }

    public void ShowYesNoDialog(string title, string message, string noCaption, string yesCaption, Action<bool> callback)
    {
        Show("[" + noCaption + "] [" + yesCaption + "]", title, message, callback);
    }

    public void ShowRateUsDialog()
    {
        Debug.Log("Native dialog: rate us");
    }

    /// <summary>Presses the open dialog's button: true for OK or yes, false for no.</summary>
    public void Answer(bool result)
    {
        Action<bool> callback = mPending;
        mPending = null;
        if (callback != null)
            callback(result);
    }

    private void Show(string buttons, string title, string message, Action<bool> callback)
    {
        Debug.Log("Native dialog: " + title + ": " + message + " " + buttons);
        mPending = callback;
    }
}
