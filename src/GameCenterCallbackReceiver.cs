#region

using Garsatia.SocialManagement;

#endregion

/// <summary>
///     This little helper class is needed to pass the GameCenter login callback from the singleton UnityEngine.Social to
///     game code.
/// </summary>
public static class GameCenterCallbackReceiver
{
    /// <summary>
    /// Only one receiver is held; setting another replaces it.
    /// </summary>
    private static IosSessionReceiver mSessionReceiver;

    public static void SetHybridReceiver(IosSessionReceiver _receiver)
    {
        mSessionReceiver = _receiver;
    }

    public static void GameCenterLoginHandler(bool _authSuccessfull)
    {
        DebugLogs.D.Log("Social", "GameCenter login handler invoked from UnityEngine.Social");
        // With no receiver registered the login result is only logged and otherwise dropped.
        if (mSessionReceiver != null)
        {
            DebugLogs.D.Log("Social", "Invoking concrete handler");
            mSessionReceiver.GameCenterLoginHandler(_authSuccessfull);
        }
    }
}
