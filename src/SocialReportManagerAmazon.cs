// Amazon GameCircle report manager: nobody is signed in to GameCircle, so achievements go only to the game's server (the base) and the rest is logged.
public class SocialReportManagerAmazon : SocialReportManager
{
    /// <summary>
    /// The base gets the data center's player model, cast to PlayerModel; any other IPlayerModel
    /// implementation makes the cast throw InvalidCastException.
    /// </summary>
    public SocialReportManagerAmazon(IServiceContainer container) : base((PlayerModel)container.Use<IDataCenter>().PlayerModel)
    {
    }

    /// <summary>
    /// Achievement ids pass through unchanged, with no mapping to platform ids.
    /// </summary>
    public override string GetAchievementId(string _achievementID)
    {
        return _achievementID;
    }

    /// <summary>
    /// Experience is only written to the log and never sent anywhere.
    /// </summary>
    protected override void ReportExperienceToGameCenter(long _experienceValue)
    {
        D.Log("GameCircle: not signed in, experience not reported: " + _experienceValue);
    }

    /// <summary>
    /// The dragon count is only logged, like experience.
    /// </summary>
    protected override void ReportDragonsCountToGameCenter(long _dragonsCount)
    {
        D.Log("GameCircle: not signed in, dragons count not reported: " + _dragonsCount);
    }

    public override void UnInit()
    {
        // Only clears mInited; no other state is released here.
        mInited = false;
    }

    public override void ResetAchievments()
    {
        // Nothing is reset; the call only logs.
        D.Log("GameCircle: not signed in, nothing to reset");
    }

    protected override void InvokePluginPublishMethod(ActivityStory _def, string _param, bool _explicit = false)
    {
        // _param and _explicit are ignored; only the story id reaches the log.
        D.Log("GameCircle: no story publishing: " + _def.Id);
    }

    protected override void InvokePluginPublishMethod(StreamPost _def, string _param)
    {
        // The post and its parameter are ignored entirely.
        D.Log("GameCircle: no stream posts");
    }

    public override void SendRequest(string _message, string _userId, string _actionId = null, string _objectId = null)
    {
        // Only the user id is logged; the message and the action and object ids are dropped.
        D.Log("GameCircle: no requests: " + _userId);
    }

    public override void ReportScore(int _score)
    {
        // The score is logged, not reported.
        D.Log("GameCircle: not signed in, score not reported: " + _score);
    }
}
