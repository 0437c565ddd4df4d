// QuestDefinition: a quest (quests.<id>; only those with a view are loaded).
public class QuestDefinition : BaseDefinition
{
    public QuestDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        View = hash["view"];
        Reward = hash.HasProperty("rewards") ? generator.GenerateDefinition<RewardDefinition>(typeId, hash["rewards"]) : null;
    }

    public AJSValue View { get; private set; }
    public RewardDefinition Reward { get; private set; }

    /// <summary>The map items the quest rewards, which the quest reward tool places on the map.</summary>
    public System.Collections.Generic.List<string> BuildingsReward
    {
        get { return Reward != null ? Reward.Items : new System.Collections.Generic.List<string>(); }
    }
}
