// The game's random-reward group: the rewards the drum holds and the one drawn; drawing raises
// RandomRewardChanged (true: spin the drum to it).
using System;
using System.Collections.Generic;

public class RandomRewardGroup
{
	public RandomRewardGroup(List<RewardViewItem> _rewards)
	{
		Rewards = _rewards;
	}

	public event Action<bool> RandomRewardChanged;

	public List<RewardViewItem> Rewards { get; private set; }

	public RewardViewItem RandomReward { get; private set; }

	public void SetRandomReward(RewardViewItem _reward, bool _animate)
	{
		RandomReward = _reward;
		if (RandomRewardChanged != null)
			RandomRewardChanged(_animate);
	}
}
