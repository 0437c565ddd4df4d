// Tool box interface: makes the map's tool manager with its tools.
public interface IToolBox
{
    ToolManager GetToolManager(IMapView mapView, IDataCenter dataCenter, IMapObjectViewFactory viewFactory, ISharedController sharedController, IGameCamera gameCamera);
}
