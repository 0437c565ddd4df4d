// Stand-in for the game's tournament config: its dates, attack costs, win streak period and reward steps.
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Rewards;

public class DLFTournamentConfig
{
    public DLFTournamentConfig()
    {
        Rewards = new List<DLFTournamentReward>();
    }

    public long TournamentStartDateMS { get; set; }
    public long TournamentDurationMS { get; set; }
    public long WinStreakPeriodMS { get; set; }
    public int NormalAttackEnergyCost { get; set; }
    public int PowerAttackEnergyCost { get; set; }

    /// <summary>The damage multiplier of a power attack, e.g. 1.25.</summary>
    public double PowerAttackModificator { get; set; }

    public List<DLFTournamentReward> Rewards { get; private set; }

    /// <summary>The lowest step of the kind not yet reached by count; null when all are reached.</summary>
    public DLFTournamentReward GetNextReward(EDLFTournamentRewardType type, long count)
    {
        return Rewards.Where(r => r.Type == type && r.RequiredCount > count).OrderBy(r => r.RequiredCount).FirstOrDefault();
    }

    /// <summary>The highest step of the kind; null when it has none.</summary>
    public DLFTournamentReward GetMaxReward(EDLFTournamentRewardType type)
    {
        return Rewards.Where(r => r.Type == type).OrderByDescending(r => r.RequiredCount).FirstOrDefault();
    }
}
