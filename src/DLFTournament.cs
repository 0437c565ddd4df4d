// DLFTournament: the battle tournament; the player model has none until one is loaded.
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

    public DLFTournament(DLFTournamentConfig config, DLFTournamentModel model)
    {
        Config = config;
        Model = model;
    }

    /// <summary>The rules of this tournament: its dates, energy costs and rewards.</summary>
    public DLFTournamentConfig Config { get; private set; }

    /// <summary>The player's standing in it: points, rank and win streak.</summary>
    public DLFTournamentModel Model { get; private set; }

    /// <summary>When the main period ends, in milliseconds since the Unix epoch.</summary>
    public double MainTimeExpiresDate
    {
        get { return Config.TournamentStartDateMS + Config.TournamentDurationMS; }
    }
}
