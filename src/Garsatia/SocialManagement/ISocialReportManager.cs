/*
 * Social reporting contract covering achievements, scores, Game Center and leaderboard pages,
 * support letters and Facebook feed posts.
 */
using UnityEngine;

namespace Garsatia.SocialManagement
{
    public interface ISocialReportManager : IModelService, IServiceBase
    {
        string GetAchievementId(string achievement);

        void ResetAchievments();

        void SendRequest(string message, string userId, string actionId = null, string objectId = null);

        void ReportScore(int score);

        void OpenGameCenterPlayersPage();

        void OpenGameCenterHomePage();

        void OpenGameCenterRequestsPage();

        void OpenLeaderBoardsPage();
        void OpenExpLeaderBoardsPage();
        void OpenDragonLeaderBoardsPage();

        void OpenAchievementsPage();

        void SendSupportLetter();

        void SendReportExperienceToGameCenterIfChanged();

        /// <summary>
        /// progress defaults to 0f, so a call without it adds the achievement with zero progress.
        /// </summary>
        void AddAchievementToReport(string achievementId, float progress = 0f);

        /// <summary>
        /// explicit is a C# keyword, so the parameter needs the @ prefix. actionId defaults to an
        /// empty string here, but to null in SendRequest.
        /// </summary>
        void PublishToFacebookFeed(StreamDefinition streamDefinition, StreamReason streamReason, string actionId = "", bool @explicit = false);
    }
}
