/*
 * Implements the ad reward interface with methods that do nothing.
 */
using Assets.Scripts.Common;

public class AdRewardEmpty : ServiceBase, IAdReward 
{
    public void CheckRewards()
    {
    }

    public void EnqueueRewardWindow(ReceivedRewardsData recievedRewardsData)
    {
    }
}
