// The habitat's screen: the standard map-object screen (name, action buttons, speed-up) for a selected habitat; its sell button shows while it can be sold.
public class ScreenHabitatMediator : ScreenMapObjectMediatorViewModel<MovableViewModel>
{
    public override void Init(IMapObjectView mapObjectView)
    {
        base.Init(mapObjectView);
        UpdateElements();
    }

    protected override void UpdateElements()
    {
        CheckSellButton();
        Redraw();
    }
}
