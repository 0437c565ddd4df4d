/// <summary>
/// Exposes the key of the icon used to show a reward.
/// </summary>
public interface IRewardSource {
	string RewardIconKey {
		get;
	}
}
