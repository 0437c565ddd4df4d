// Tournament model: the player's status, points, rank and win streak in the tournament (player.tournament).
using System.Collections.Generic;
using System.Linq;

public class DLFTournamentModel
{
    public DLFTournamentModel()
    {
        collectedWinStreakRewards = new List<int>();
    }

    public DLFTournament.Status Status { get; set; }
    public long BattlePoints { get; set; }
    public long Rank { get; set; }
    public int WinningStreakCount { get; set; }

    /// <summary>Milliseconds since the Unix epoch of the last won battle; the streak lapses a period after it.</summary>
    public double LastVictoryTimeStamp { get; set; }

    /// <summary>Ids of the win streak rewards taken in the current streak.</summary>
    public List<int> collectedWinStreakRewards;

    /// <summary>Reads player.tournament: status ("active", "finished", else inactive), battle_points, rank, win_streak, last_victory_time, collected_win_streak_rewards.</summary>
    public static DLFTournamentModel Parse(AJSValue value)
    {
        DLFTournamentModel model = new DLFTournamentModel();
        string status = value.HasProperty("status") ? value["status"].AsString : null;
        model.Status = status == "active" ? DLFTournament.Status.ACTIVE : status == "finished" ? DLFTournament.Status.FINISHED : DLFTournament.Status.INACTIVE;
        model.BattlePoints = value.HasProperty("battle_points") ? (long)value["battle_points"].AsNumber : 0;
        model.Rank = value.HasProperty("rank") ? (long)value["rank"].AsNumber : 0;
        model.WinningStreakCount = value.HasProperty("win_streak") ? value["win_streak"].AsInt : 0;
        model.LastVictoryTimeStamp = value.HasProperty("last_victory_time") ? value["last_victory_time"].AsNumber : 0;
        if (value.HasProperty("collected_win_streak_rewards"))
            model.collectedWinStreakRewards = value["collected_win_streak_rewards"].ToList().Select(v => v.AsInt).ToList();
        return model;
    }
}
