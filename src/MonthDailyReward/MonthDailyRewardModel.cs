// MonthDailyRewardModel: the month reward progress of player.month_daily_rewards ({day, time}).
namespace MonthDailyReward
{
    public class MonthDailyRewardModel
    {
        public int Day { get; private set; }
        public double Time { get; private set; }

        public void Update(AJSValue value)
        {
            // A missing, null or JSON-null value, or a missing key, resets the field to 0 instead
            // of keeping the previous progress.
            bool empty = value == null || value.IsNull;
            Day = !empty && value.HasProperty("day") ? value["day"].AsInt : 0;
            Time = !empty && value.HasProperty("time") ? value["time"].AsNumber : 0;
        }
    }
}
