using Assets.Scripts.Rewards;

public class AdRewardEmpty : ServiceBase, IAdReward 
{
    /// <summary>
    /// Both members do nothing, so no reward is given and no reward window is queued.
    /// </summary>
    public void GetReward()
    {
    }

    public void EnqueueRewardWindow(RecievedRewardsData recievedRewardsData)
    {
    }
}
