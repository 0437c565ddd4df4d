// Stand-in for the C2DMTools Android plug-in's LinkStorage: the Google Play Games ids of the game's
// achievements and leaderboards. This machine has no Android resources naming other ids, so each
// Play Games id is the game's own id.
namespace C2DMTools
{
    public class LinkStorage
    {
        public string GetAchievementId(string achievementId)
        {
            return achievementId;
        }

        public string GetAchievementById(string playGamesId)
        {
            return playGamesId;
        }

        public string GetLeaderBoardId(string leaderboardId)
        {
            return leaderboardId;
        }
    }
}
