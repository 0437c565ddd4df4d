using Common.Models;
using Parsing;

namespace Assets.Scripts.Rewards
{
    /// <summary>
    /// Each source format is turned into one ReceivedRewardsData, so reward display code handles a
    /// single shape.
    /// </summary>
    public interface IRewardsHelper : IServiceBase, IViewService
    {
        ReceivedRewardsData ConvertRewards(DLFTournamentReward reward);

        /// <summary>
        /// The parameter is named like its type; inside an implementation the name means the
        /// argument.
        /// </summary>
        ReceivedRewardsData FromGameCurrency(GameCurrency GameCurrency);

        ReceivedRewardsData FromQuestDefinition(QuestDefinition questDefinition);

        ReceivedRewardsData FromRewardDefinition(RewardDefinition rewardDef);

        SimpleResourceDefinition GetSimpleResourceDefinition(RewardType rewardType);

        /// <summary>
        /// Resources and items come as two separate AJSValue inputs.
        /// </summary>
        ReceivedRewardsData ParseRewards(AJSValue resourcesJsValue, AJSValue itemsJsValue);

        ReceivedRewardsData ParseWindowsParams(AJSValue windowParams);
    }
}
