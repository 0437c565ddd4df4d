// Obstacle view on the map: a click opens the obstacle screen, as the dragon obstacles do.
public class ObstacleMapObjectView : MapObjectView<ObstacleMapObjectModel>
{
    public ObstacleMapObjectView(ObstacleMapObjectModel model, IServiceContainer container) : base(model, container)
    {
    }

    public override void ShowScreen()
    {
        if (!Initialized)
        {
            return;
        }
        GuiManager.I.ShowScreen<ScreenObstacleMediator>().Init(this);
    }
}
