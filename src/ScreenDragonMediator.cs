// The dragon screen opened from the map: shows one dragon and knows the habitat it lives in.
public class ScreenDragonMediator : GuiMediatorBaseViewModel<MovableViewModel>
{
    public override ViewType ViewType
    {
        get { return ViewType.Screen; }
    }

    public DragonObjectView DragonView { get; private set; }

    public HabitatMapObjectView HabitatView { get; private set; }

    public void Init(int _dragonViewId)
    {
        DragonView = (DragonObjectView)mMapView.GetView(_dragonViewId);
        HabitatView = mMapView.GetView(DragonView.Model.LocationId) as HabitatMapObjectView;
    }
}
