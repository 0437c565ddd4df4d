/*
 * Holds one daily reward: an icon id and an ordered list of rewards indexed by player level, each
 * built through the definition generator.
 */
using System.Collections.Generic;

public class DailyRewardDefinition : BaseDefinition
{
    private readonly List<RewardDefinition> _resourceRewards = new List<RewardDefinition>();

    public DailyRewardDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Parse(hash);
    }

    public string IconId { get; private set; }

    private void Parse(AJSValue hash)
    {
        // A missing icon_id becomes an empty string rather than null.
        IconId = hash.HasProperty("icon_id") ? hash["icon_id"].AsString : string.Empty;

        if (hash.HasProperty("rewards"))
        {
            var rewardsValues = hash.GetProperty("rewards").ToList();
            foreach (var rewardValue in rewardsValues)
            {
                var rewDef = _defGenerator.GenerateDefinition<RewardDefinition>(null, rewardValue);
                _resourceRewards.Add(rewDef);
            }
        }
    }

    /// <summary>
    /// Clamps playerLevel to the range 1 to count and reads index playerLevel - 1. With three
    /// rewards, level 0 gives the first, level 2 the second and level 5 the third. An empty list
    /// throws.
    /// </summary>
    public RewardDefinition GetResourceReward(int playerLevel)
    {
        var rewardCount = _resourceRewards.Count;

        if (rewardCount == 0)
        {
            throw new System.Exception("No level-dependent rewards in ResourceReward");
        }
        if (playerLevel < 1)
        {
            return _resourceRewards[0];
        }
        if (playerLevel > rewardCount)
        {
            return _resourceRewards[rewardCount - 1];
        }

        return _resourceRewards[playerLevel - 1];
    }
}
