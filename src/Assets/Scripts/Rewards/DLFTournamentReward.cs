// Tournament reward step: the count (e.g. battle points) at which it is given, and what it gives.
namespace Assets.Scripts.Rewards
{
    public class DLFTournamentReward
    {
        public EDLFTournamentRewardType Type { get; set; }
        public long RequiredCount { get; set; }

        /// <summary>The amounts given (game_balance, real_balance, food, resources...), as the rewards parser reads them.</summary>
        public AJSValue Resources { get; set; }

        /// <summary>The items given: type id to count.</summary>
        public AJSValue Items { get; set; }

        /// <summary>A step as the shared logic's reasons read it: type ("battle_points" or "win_streak"), required_count, resources, items.</summary>
        public static DLFTournamentReward Parse(AJSValue value)
        {
            DLFTournamentReward reward = new DLFTournamentReward();
            reward.Type = value["type"].AsString == "win_streak" ? EDLFTournamentRewardType.WIN_STREAK : EDLFTournamentRewardType.BATTLE_POINTS;
            reward.RequiredCount = (long)value["required_count"].AsNumber;
            reward.Resources = value.HasProperty("resources") ? value["resources"] : null;
            reward.Items = value.HasProperty("items") ? value["items"] : null;
            return reward;
        }
    }
}
