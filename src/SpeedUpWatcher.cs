// Speed-up watcher: keeps a speed-up dialog's time text current and closes the dialog once the wait is over.
using System;
using UnityEngine;

public class SpeedUpWatcher : MonoBehaviour
{
    private DialogYesNoMediator mDialog;
    private float mEndTime;

    public static SpeedUpWatcher Create(TimeSpan _rest, DialogYesNoMediator _dialog)
    {
        SpeedUpWatcher watcher = _dialog.gameObject.AddComponent<SpeedUpWatcher>();
        watcher.mDialog = _dialog;
        watcher.mEndTime = Time.realtimeSinceStartup + (float)_rest.TotalSeconds;
        return watcher;
    }

    private void Update()
    {
        if (Time.realtimeSinceStartup < mEndTime)
        {
            mDialog.UpdateComplexLabel();
            return;
        }
        Destroy(this);
        mDialog.Close();
    }
}
