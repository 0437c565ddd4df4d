using Common.Models;
using Parsing;

namespace Assets.Scripts.Rewards
{
    /// <summary>
    /// Each source format is turned into one RecievedRewardsData, so reward display code handles a
    /// single shape.
    /// </summary>
    public interface IRewardsHelper : IServiceBase, IViewService
    {
        RecievedRewardsData ConvertRewards(DLFTournamentReward reward);

        /// <summary>
        /// The parameter is named like its type; inside an implementation the name means the
        /// argument.
        /// </summary>
        RecievedRewardsData FromGameCurrency(GameCurrency GameCurrency);

        RecievedRewardsData FromQuestDefinition(QuestDefinition questDefinition);

        RecievedRewardsData FromRewardDefinition(RewardDefinition rewardDef);

        SimpleResourceDefinition GetSimpleResourceDefinition(RewardType rewardType);

        /// <summary>
        /// Resources and items come as two separate AJSValue inputs.
        /// </summary>
        RecievedRewardsData ParseRewards(AJSValue resourcesJsValue, AJSValue itemsJsValue);

        RecievedRewardsData ParseWindowsParams(AJSValue windowParams);
    }
}
