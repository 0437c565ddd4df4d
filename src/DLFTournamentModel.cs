// Stand-in for the game's tournament model: the player's status, points, rank and win streak in the tournament.
using System.Collections.Generic;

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
}
