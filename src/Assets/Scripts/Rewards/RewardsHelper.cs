// IRewardsHelper service: turns a tournament reward step or a reply's resources and items into
// the one list shape reward views show (Helper.ParseRewards); the other sources have no caller in this version.
using System;
using Common.Models;
using Parsing;

namespace Assets.Scripts.Rewards
{
    public class RewardsHelper : ServiceBase, IRewardsHelper
    {
        /// <summary>
        /// Only the step's Resources and Items are passed on; its Type and RequiredCount play no
        /// part in the result. Either one is null when the step had no such key.
        /// </summary>
        public ReceivedRewardsData ConvertRewards(DLFTournamentReward reward)
        {
            return ParseRewards(reward.Resources, reward.Items);
        }

        public ReceivedRewardsData ParseRewards(AJSValue resourcesJsValue, AJSValue itemsJsValue)
        {
            // Each call fetches the config's Factory and the data center from the service
            // container through Use, then hands both JS values to Helper.ParseRewards unchanged.
            return Helper.ParseRewards(Use<IConfig>().Factory, Use<IDataCenter>(), resourcesJsValue, itemsJsValue);
        }

        public ReceivedRewardsData FromGameCurrency(GameCurrency GameCurrency)
        {
            // This and the conversions below throw NotSupportedException on every call, so any
            // caller reaching them gets an exception rather than an empty ReceivedRewardsData.
            throw new NotSupportedException("No caller converts a GameCurrency reward");
        }

        public ReceivedRewardsData FromQuestDefinition(QuestDefinition questDefinition)
        {
            throw new NotSupportedException("No caller converts a quest reward");
        }

        public ReceivedRewardsData FromRewardDefinition(RewardDefinition rewardDef)
        {
            throw new NotSupportedException("No caller converts a reward definition");
        }

        public SimpleResourceDefinition GetSimpleResourceDefinition(RewardType rewardType)
        {
            throw new NotSupportedException("No caller asks for a simple resource definition");
        }

        public ReceivedRewardsData ParseWindowsParams(AJSValue windowParams)
        {
            throw new NotSupportedException("No caller parses window params");
        }
    }
}
