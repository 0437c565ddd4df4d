using Assets.Scripts.Common;

namespace Assets.Scripts.Common
{
    /// <summary>
    /// Defines base reward workflow
    /// </summary>
    public interface IAdReward : IContainerOwner, IServiceBase
    {
        /// <summary>
        /// Implementations must check player all rewads
        /// infomation about roll hits
        /// </summary>
        void CheckRewards();
       
        /// <summary>
        /// Rewarding valuses controlling window
        /// </summary>
        /// <param name="receivedRewardsData">Reward value for rewarding window view model</param>
        void EnqueueRewardWindow(ReceivedRewardsData receivedRewardsData);
    }
}
