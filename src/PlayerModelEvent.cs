// PlayerModelEvent: which player value changed, and the player model it changed on.
public class PlayerModelEvent
{
    public PlayerModelEvent(IPlayerModel model, PlayerEventType valueType)
    {
        Model = model;
        ValueType = valueType;
    }

    public IPlayerModel Model { get; private set; }
    public PlayerEventType ValueType { get; private set; }
}
