// Tournament config: its dates, attack costs, win streak period and reward steps.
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

    /// <summary>
    /// Reads the tournament the server holds (player.tournament.config: start_date and duration in ms,
    /// win_streak_period in ms, power_attack_modificator, rewards); the attack costs are the battle
    /// settings' (dlf_common), which the shared logic charges.
    /// </summary>
    public static DLFTournamentConfig Parse(AJSValue value, DLFCommonDefinition common)
    {
        DLFTournamentConfig config = new DLFTournamentConfig();
        config.TournamentStartDateMS = (long)Number(value, "start_date", 0);
        config.TournamentDurationMS = (long)Number(value, "duration", 0);
        config.WinStreakPeriodMS = (long)Number(value, "win_streak_period", 0);
        config.PowerAttackModificator = Number(value, "power_attack_modificator", 1);
        config.NormalAttackEnergyCost = common.NormalAttackEnergyCost;
        config.PowerAttackEnergyCost = common.PowerAttackEnergyCost;
        if (value != null && value.HasProperty("rewards"))
            foreach (AJSValue reward in value["rewards"].ToList())
                config.Rewards.Add(DLFTournamentReward.Parse(reward));
        return config;
    }

    private static double Number(AJSValue value, string name, double def)
    {
        return value != null && value.HasProperty(name) && !value[name].IsNull ? value[name].AsNumber : def;
    }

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
