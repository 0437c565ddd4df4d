/*
 * Turns a RewardDefinition into display data: a flat list of RewardElementData, one per reward
 * line. Currency rewards come first in a fixed order (experience, game balance, food, real
 * balance), each added only when its value is non-null. They are followed by one ITEM element with
 * amount 1 for each dragon id and then each building id, whose definitions are resolved through
 * Locator.Def. Both classes expose read-only properties that are set only by their static factory
 * methods.
 */
using System.Collections.Generic;

namespace Assets.Scripts.GameData.ViewModels
{
    public class RewardViewData
    {
        public string Id                            { get; private set; }
        public IList<RewardElementData> Items       { get; private set; }

        public static RewardViewData FromRewardDef(RewardDefinition rewardDef)
        {
            var rewardElements = new List<RewardElementData>();
            // A null reward is skipped, but a zero value still adds an element with amount 0; the
            // cast to int assumes the value fits in an int.
            if (rewardDef.ExpReward != null)
                rewardElements.Add(RewardElementData.Create(RewardType.EXPERIENCE, (int)rewardDef.ExpReward));                                                                       

            if (rewardDef.GameBalanceReward != null)
                rewardElements.Add(RewardElementData.Create(RewardType.GAME_BALANCE, (int)rewardDef.GameBalanceReward));

            if (rewardDef.FoodReward != null)
                rewardElements.Add(RewardElementData.Create(RewardType.FOOD, (int)rewardDef.FoodReward));

            if (rewardDef.RealBalanceReward != null)
                rewardElements.Add(RewardElementData.Create(RewardType.REAL_BALANCE, (int)rewardDef.RealBalanceReward));

            if (rewardDef.DragonsReward != null)
            {
                // Each id becomes its own element, so a repeated id shows up as separate entries
                // of amount 1 rather than one entry of amount 2.
                foreach (var dragonId in rewardDef.DragonsReward)
                {
                    rewardElements.Add(RewardElementData.Create(RewardType.ITEM, 1, Locator.Def.GetDefinition<ObjectDefinition>(dragonId)));
                }
            }

            if (rewardDef.BuildingsReward != null)
            {
                foreach (var buildId in rewardDef.BuildingsReward)
                {
                    rewardElements.Add(RewardElementData.Create(RewardType.ITEM, 1, Locator.Def.GetDefinition<ObjectDefinition>(buildId)));
                }
            }

            return new RewardViewData() { Id = rewardDef.TypeId, Items = rewardElements };
        }
    }

    public class RewardElementData
    {
        public RewardType RewardType                { get; private set; }
        public int Amount                           { get; private set; }
        public ObjectDefinition Definition          { get; private set; }

        /// <summary>
        /// Definition stays null for currency rewards and is set only for ITEM entries.
        /// </summary>
        public static RewardElementData Create(RewardType rewardType, int amount, ObjectDefinition def = null)
        {
            return new RewardElementData()
            {
                RewardType = rewardType,
                Amount = amount,
                Definition = def
            };
        }
    }   
}
