/*
 * Reward readiness states; Ready is the zero default.
 */
namespace MonthDailyReward
{
    public enum RewardStatus
    {
        Ready,
        NotReady,
        NoPlaceInWarehouse
    }
}
