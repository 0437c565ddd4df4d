/// <summary>The form the boot calls: registers the map's view services, and brings the views in line with the model after a room switch.</summary>
public partial class MapMediator
{
    public MapMediator(IMapModel mapModel, MapView mapView, IMapFactory factory, IPlayerModel playerModel) : this(mapModel, mapView, factory)
    {
        Locator.Container.RegisterInstance<IMapView>(mapView);
        Locator.Container.RegisterInstance<MapView>(mapView);
    }

    /// <summary>Destroys the views of map objects the new room lacks and creates those of the objects it adds.</summary>
    public void SwitchRoomCompleted()
    {
        foreach (int id in _mapView.Items)
        {
            IObjectView view = _mapView.GetView(id);
            if (view is IMapObjectView && !(view.Model is IslandObjectModel) && !_mapModel.HasItem(id))
                OnObjectRemoved(new GameModelEvent(id));
        }
        foreach (int id in _mapModel.Items)
        {
            if (!_mapView.HasView(id))
                OnObjectCreated(new GameModelEvent(id));
        }
    }
}
