// Tool box: creates the map object dragger and the map tools and hands them to a new tool manager, which joins the services.
public class ToolBox : IToolBox
{
    /// <summary>The map services reach the tools and the dragger through the container.</summary>
    public ToolManager GetToolManager(IMapView mapView, IDataCenter dataCenter, IMapObjectViewFactory viewFactory, ISharedController sharedController, IGameCamera gameCamera)
    {
        IServiceContainer container = Locator.Container;
        if (!container.IsRegistred<IGameCamera>())
            container.RegisterInstance<IGameCamera>(gameCamera);
        if (!container.IsRegistred<ICameraPlaneMover>())
            container.RegisterInstance<ICameraPlaneMover>((ICameraPlaneMover)gameCamera);
        if (!container.IsRegistred<IMapObjectDragger>())
            container.RegisterInstance<IMapObjectDragger>(new MapObjectDragger(gameCamera));
        IMapObjectDragger dragger = container.Use<IMapObjectDragger>();
        var manager = new ToolManager(sharedController);
        manager.AddTool(Constants.BUY_TOOL, new BuyTool(container, dragger));
        manager.AddTool(Constants.MOVE_TOOL, new MoveTool(container, dragger));
        manager.AddTool(Constants.SELL_TOOL, new SellTool(container));
        manager.AddTool(Constants.UPGRADE_TOOL, new UpgradeTool(container, dragger));
        manager.AddTool(Constants.QUEST_REWARD_TOOL, new QuestRewardTool(container, dragger));
        manager.AddTool(Constants.HATCH_TOOL, new HatchTool(container));
        if (!container.IsRegistred<IToolManager>())
            container.RegisterInstance<IToolManager>(manager);
        return manager;
    }
}
