/*
 * Extends the dragon obstacle with quest data: two named reward sets, an optional refresh cost, a
 * quest id and a completion text. The base constructors run first, so the map object and dragon
 * fields are already parsed when this class's Parse runs. Each reward set maps a reward type id to
 * a RewardDefinition built by the definition generator. Entries that are malformed or that the
 * generator rejects are logged and left out. GetReward and GetConstReward then look up by that
 * type id.
 */
using System.Collections.Generic;
using Common.Models;
using GameData.Definitions;

public class DragonQuestObstacleDefinition : DragonObstacleDefinition
{
    private const string REWARD_CONST_SET_PROPERTY_NAME = "const_reward_set";
    private const string REWARD_SET_PROPERTY_NAME = "reward_set";
    private const string REWARD_DEFINITION_PROPERTY_NAME = "rewards";
    private const string REWARD_WEIGHT_PROPERTY_NAME = "weight";
    private const string QUEST_ID_PROPRTY_NAME = "quest_id";
    private const string QUEST_COMPLETE_DESCRIPTION_PROPRTY_NAME = "quest_complete_desc";
    private const string REFRESH_REWARD_COST_PROPERTY_NAME = "refresh_cost";

    /// <summary>
    /// Field initializers run before the base constructor, so both sets are empty dictionaries, not
    /// null, when the hash has no reward data.
    /// </summary>
    private Dictionary<string, RewardDefinition> mRewards = new Dictionary<string, RewardDefinition>();
    private Dictionary<string, RewardDefinition> mConstReward = new Dictionary<string, RewardDefinition>();

    public DragonQuestObstacleDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Parse(hash);
    }

    public Dictionary<string, RewardDefinition> Rewards
    {
        get { return mRewards;}
    }

    public GameCurrency RefreshCost
    {
        get; 
        private set;
    }

    public float? RemoveWaitDuration
    {
        get;
        private set;
    }

    public string QuestId
    {
        get;
        private set;
    }

    public string QuestCompleteDesciption
    {
        get;
        private set;
    }


    private void Parse(AJSValue hash)
    {
        if (hash.HasProperty(REWARD_SET_PROPERTY_NAME))
        {
            var rewardSetProp = hash.GetProperty(REWARD_SET_PROPERTY_NAME);
            // Replaces the empty default with a new dictionary. A hash without reward_set leaves
            // GetReward returning null for every id.
            mRewards = GetRewardSet(rewardSetProp);
        }

        if (hash.HasProperty(REWARD_CONST_SET_PROPERTY_NAME))
        {
            var constRewardSetProp = hash.GetProperty(REWARD_CONST_SET_PROPERTY_NAME);
            mConstReward = GetRewardSet(constRewardSetProp);
        }
        if (hash.HasProperty(REFRESH_REWARD_COST_PROPERTY_NAME))
        {
            // RefreshCost stays null when refresh_cost is absent.
            RefreshCost = new GameCurrency(hash.GetProperty(REFRESH_REWARD_COST_PROPERTY_NAME));;
        }
        
        // A missing completion text becomes an empty string, while a missing quest id stays null.
        QuestCompleteDesciption = hash.HasProperty(QUEST_COMPLETE_DESCRIPTION_PROPRTY_NAME) ? hash.GetProperty(QUEST_COMPLETE_DESCRIPTION_PROPRTY_NAME).AsString : string.Empty;
        QuestId =  hash.HasProperty(QUEST_ID_PROPRTY_NAME) ? hash.GetProperty(QUEST_ID_PROPRTY_NAME).AsString : null;
    }


    private Dictionary<string, RewardDefinition> GetRewardSet(AJSValue rewardSet)
    {
        Dictionary<string, RewardDefinition> rewards = new Dictionary<string, RewardDefinition>();
        // Each property name is a reward type id. Its value must hold both a rewards block and a
        // weight key. Only the rewards block is passed on here, so weight is checked for presence
        // but its value is not read.
        foreach (var rewardValue in rewardSet.GetPropertyNames())
        {
            var rewardListProp = rewardSet.GetProperty(rewardValue);
            if (!rewardListProp.HasProperty(REWARD_DEFINITION_PROPERTY_NAME) || !rewardListProp.HasProperty(REWARD_WEIGHT_PROPERTY_NAME))
            {
                DebugLogs.D.LogError("Common", string.Format("Definition '{0}' has invalid reward data", TypeId));
                continue;
            }

            // The property name is passed as the type id of the generated RewardDefinition, and
            // the same name becomes the dictionary key.
            RewardDefinition reward = _defGenerator.GenerateDefinition<RewardDefinition>(rewardValue,
                rewardListProp.GetProperty(REWARD_DEFINITION_PROPERTY_NAME));

            if (reward == null)
            {
                DebugLogs.D.LogError("Common",
                    string.Format("Definition '{0}' has invalid reward with type_id '{1}'", TypeId, rewardValue));
				continue;
            }

            rewards.Add(rewardValue, reward);
        }
        return rewards;
    }

    public RewardDefinition GetReward(string typeId)
    {
        RewardDefinition reward = null;
        // TryGetValue sets reward to null on a miss, so an unknown id returns null rather than
        // throwing.
        mRewards.TryGetValue(typeId, out reward);
        return reward;
    }

    public RewardDefinition GetConstReward(string typeId)
    {
        RewardDefinition reward;
        mConstReward.TryGetValue(typeId, out reward);
        return reward;
    }
}
