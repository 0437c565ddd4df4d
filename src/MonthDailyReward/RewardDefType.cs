/*
 * Reward definition kinds, from SimpleResource 0 through Decor 5.
 */
namespace MonthDailyReward
{
    public enum RewardDefType
    {
        SimpleResource = 0,
        Resource = 1,
        Egg = 2,
        Armor = 3,
        Amulet = 4,
        Decor = 5,
    }
}
