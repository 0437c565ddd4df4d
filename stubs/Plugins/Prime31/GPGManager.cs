// Stand-in for Prime31's Play Game Services plug-in: the events that report how a call to Google Play Games ended.
using System;
using System.Collections.Generic;

public static class GPGManager
{
    public static event Action<string, string> submitScoreFailedEvent;
    public static event Action<string, string> unlockAchievementFailedEvent;

    // Nobody is signed in, so no call succeeds: these are never raised and keep no handlers.
    public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent { add { } remove { } }
    public static event Action<string, bool> unlockAchievementSucceededEvent { add { } remove { } }

    internal static void OnSubmitScoreFailed(string leaderboardId, string error)
    {
        if (submitScoreFailedEvent != null)
            submitScoreFailedEvent(leaderboardId, error);
    }

    internal static void OnUnlockAchievementFailed(string achievementId, string error)
    {
        if (unlockAchievementFailedEvent != null)
            unlockAchievementFailedEvent(achievementId, error);
    }
}
