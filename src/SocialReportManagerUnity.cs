/// <summary>
/// Stands in for the social reporting calls in the Unity Editor, where no platform service is
/// available. Every override only writes a log line through D.Log, except that ReportAchievement
/// first runs the base handling. GetAchievementId returns an empty string instead of a platform id.
/// </summary>
public class SocialReportManagerUnity : SocialReportManager
{
    public SocialReportManagerUnity(PlayerModel _player): base(_player)
    {
    }

    #region implemented abstract members of SocialReportManager

    public override string GetAchievementId(string _achievementID)
    {
        D.Log("Not supported in Unity Editor!");
        return string.Empty;
    }

    protected override void ReportExperienceToGameCenter(long _experienceValue)
    {
        D.Log("Not supported in Unity Editor!");
    }

    public override void UnInit()
    {
        D.Log("Not supported in Unity Editor!");
    }

    protected override void ReportDragonsCountToGameCenter(long _dragonsCount)
    {
        D.Log("Not supported in Unity Editor!");
    }

    protected override void ReportAchievement(string _achievementID)
    {
        // Base handling runs first, so whatever the shared class does for an achievement still
        // happens in the editor. Only the platform report is replaced by a log line that includes
        // the id.
        base.ReportAchievement(_achievementID);

        D.Log("Reporting achievement isn't supported in Unity Editor! Achievement: " + _achievementID);
    }

    public override void ResetAchievments()
    {
        D.Log("Not supported in Unity Editor!");
    }

    /// <summary>
    /// Both publish overloads drop the story or post and its parameter without sending them
    /// anywhere.
    /// </summary>
    protected override void InvokePluginPublishMethod(ActivityStory _def, string _param, bool _explicit = false)
    {
        D.Log("Not supported in Unity Editor!");
    }

    protected override void InvokePluginPublishMethod(StreamPost _def, string _param)
    {
        D.Log("Not supported in Unity Editor!");
    }

    public override void SendRequest(string _message, string _userId, string _actionType = null, string _objectId = null)
    {
        D.Log("Not supported in Unity Editor!");
    }

    public override void ReportScore(int _score)
    {
        D.Log("Not supported in Unity Editor!");
    }

    #endregion
}
