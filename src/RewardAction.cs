/// <summary>
/// Follow-up actions for a reward: None, Close, Dragon, BuildingReward or CollectReward.
/// </summary>
public enum RewardAction {
    None, Close, Dragon, BuildingReward, CollectReward
}
