// Stand-in for the Unity engine: Game Center, which this machine does not have.
namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
        public static void ShowDefaultAchievementCompletionBanner(bool value)
        {
            // No Game Center here, so no banner is ever shown.
        }
    }
}
