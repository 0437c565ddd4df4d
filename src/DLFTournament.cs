// Stand-in for the game's DLFTournament: the battle tournament; the player model has none until one is loaded.
public class DLFTournament
{
    /// <summary>Cleared on each scene load, so the tournament is set up again.</summary>
    public static bool TournamentInitializationPassed;

    public enum Status
    {
        INACTIVE,
        ACTIVE,
        FINISHED
    }
}
