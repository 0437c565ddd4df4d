/*
 * Reward kinds. From SimpleResource on, each value is the RewardDefType value plus 2; for example
 * Egg is 2 there and 4 here.
 */
namespace MonthDailyReward
{
    public enum RewardType
    {
        RandomDragonRewards = 0,
        RandomReward = 1,
        SimpleResource = 2,
        Resource = 3,
        Egg = 4,
        Armor = 5,
        Amulet = 6,
        Decor = 7,
    }
}
