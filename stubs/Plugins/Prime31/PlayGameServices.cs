// Stand-in for Prime31's Play Game Services plug-in: nobody is signed in to Google Play Games, so
// scores and achievements are refused, no gifts arrive and no Google page opens.
using System.Collections.Generic;

public static class PlayGameServices
{
    private const string NotSignedIn = "not signed in to Google Play Games";

    public static Dictionary<string, string> GetGifts()
    {
        return new Dictionary<string, string>();
    }

    public static void ClearGifts()
    {
    }

    public static void submitScore(string leaderboardId, long score)
    {
        GPGManager.OnSubmitScoreFailed(leaderboardId, NotSignedIn);
    }

    public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
    {
        GPGManager.OnUnlockAchievementFailed(achievementId, NotSignedIn);
    }

    public static void showLeaderboards()
    {
    }

    public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
    {
    }

    public static void showAchievements()
    {
    }
}
