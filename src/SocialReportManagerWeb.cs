/// <summary>
/// Forwards social actions to JavaScript functions on the hosting web page through
/// Application.ExternalCall, passing the arguments in the order shown. Story publishing, requests,
/// achievements and scores go to the page. The Game Center reports, id lookup, reset and UnInit
/// only log, and stream posts are ignored.
/// </summary>
public class SocialReportManagerWeb : SocialReportManager 
{
	public SocialReportManagerWeb(PlayerModel _player): base(_player)
	{
	}

	#region implemented abstract members of SocialReportManager

	protected override void InvokePluginPublishMethod(ActivityStory _def, string _param, bool _explicit = false)
	{
        // The explicit flag is sent as 1 or 0 rather than as a boolean.
        UnityEngine.Application.ExternalCall("storyPublish", _param, _def.ActionType, _def.ObjectType, _def.Id, _explicit ? 1 : 0);

		// The logged event carries the first 16 characters of the hash of the story id joined with
		// the parameter, not the parameter itself.
		string resultHash = ToolHelper.Md5Hash(_def.Id + _param).Substring(0, 16);
		UserEventLog.LogEvent(UserEventType.pst, null, new string[] { resultHash });
	}

	protected override void InvokePluginPublishMethod(StreamPost _def, string _param)
	{
	}

	public override void SendRequest(string _message, string _userId, string _actionId = null, string _objectId = null)
	{
        UnityEngine.Application.ExternalCall("sendRequest", _message, _userId, _actionId, _objectId);
	}

    protected override void ReportAchievement(string _achievementID)
    {
        // Base handling runs before the page is told, in the same order as the editor version.
        base.ReportAchievement(_achievementID);

        UnityEngine.Application.ExternalCall("reportAchievement", _achievementID);
    }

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

    public override void ResetAchievments()
    {
        D.Log("Not supported in Unity Editor!");
    }

    public override void ReportScore(int _score)
    {
        D.Log("Report score " + _score);
        // The score is logged and then passed unchanged to the page.
        UnityEngine.Application.ExternalCall("reportScore", _score);
    }

	#endregion
}
