/// <summary>
/// Event carrying the GameAction of an executed shared command.
/// </summary>
public class SharedCommandExecutedEvent : IEvent
{
    public SharedCommandExecutedEvent(GameAction action)
    {
        Action = action;
    }

    public GameAction Action { get; private set; }
}
