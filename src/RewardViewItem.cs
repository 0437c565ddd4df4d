// The game's reward as a list shows it: its id and the reward received.
public class RewardViewItem
{
	public RewardViewItem(string _id, RecievedReward _reward)
	{
		Id = _id;
		RecievedReward = _reward;
	}

	public string Id { get; private set; }

	public RecievedReward RecievedReward { get; private set; }
}
