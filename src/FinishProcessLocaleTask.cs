/*
 * Requests the common text resource for the current locale type and completes the async task once
 * the storage callback fires, ignoring the loaded content.
 */
using Assets.Scripts.Helpers;
using UnityEngine;

public class FinishProcessLocaleTask : ContainerAsyncTask
{
    #region Overriden

    public override void Start()
    {
        base.Start();

        string resName = "common_" + Locale.Instance.GetLocaleType(Container);
        ResourceStorage.Instance.Get<TextAsset>(resName, this, content => CallComplete(), false);
    }

    #endregion
}
