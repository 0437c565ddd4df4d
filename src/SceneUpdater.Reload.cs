// The old-style members of the scene updater that Core, Initializer and the loaders call.
public partial class SceneUpdater
{
    /// <summary>Set while a reload is under way; a fresh Core clears it.</summary>
    public bool mReloading { get; set; }

    public bool ReloadOnNextUpdate
    {
        get { return _shouldReloadApp; }
    }

    /// <summary>A reload for a reason given as text rather than as a ReloadResaon.</summary>
    public void ReloadApp(string reason, bool resetDlfVisitId = true)
    {
        UserEventLog.LogEvent(UserEventType.ReloadApp, reason, null, "reload");
        DebugLogs.D.Log("Loading", "ReloadApp, reason: " + reason);
        mReloading = true;
        ReloadApp(resetDlfVisitId);
    }
}
