// The game's reward texts for the random-reward drum: the icon and the hint of a received reward.
public static class RecievedRewardExtensions
{
	public static string GetRandomRewardIconId(this RecievedReward _reward)
	{
		return Helper.GetIconId(_reward);
	}

	public static string GetHint(this RecievedReward _reward)
	{
		return Helper.GetName(_reward);
	}
}
