// Analytics event log: the player whose level goes with payment events.
public static partial class UserEventLog
{
    public static IPlayerModel Player { get; set; }
}
