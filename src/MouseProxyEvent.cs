/// <summary>A click or release on a map object's view, with the input event that made it.</summary>
public class MouseProxyEvent
{
    public MouseProxyEvent(string name, IObjectView targetView, GameInput.InputEvent inputEvent)
    {
        Name = name;
        TargetView = targetView;
        Event = inputEvent;
    }

    public string Name { get; private set; }
    public IObjectView TargetView { get; private set; }
    public GameInput.InputEvent Event { get; private set; }
}
