// Stand-in for the game's tournament reward step: the count (e.g. battle points) at which it is given.
namespace Assets.Scripts.Rewards
{
    public class DLFTournamentReward
    {
        public EDLFTournamentRewardType Type { get; set; }
        public long RequiredCount { get; set; }
    }
}
