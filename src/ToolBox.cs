// Stand-in for the game's tool box: creates the map tools and hands them to a new tool manager, which joins the services.
public class ToolBox : IToolBox
{
    /// <summary>The map services reach the tools through the container (GUIManager.Init registers them).</summary>
    public ToolManager GetToolManager(IMapView mapView, IDataCenter dataCenter, IMapObjectViewFactory viewFactory, ISharedController sharedController, IGameCamera gameCamera)
    {
        IServiceContainer container = Locator.Container;
        IMapObjectDragger dragger = container.IsRegistred<IMapObjectDragger>() ? container.Use<IMapObjectDragger>() : null;
        var manager = new ToolManager(sharedController);
        manager.AddTool(Constants.SELL_TOOL, new SellTool(container));
        manager.AddTool(Constants.UPGRADE_TOOL, new UpgradeTool(container, dragger));
        manager.AddTool(Constants.QUEST_REWARD_TOOL, new QuestRewardTool(container, dragger));
        if (!container.IsRegistred<IToolManager>())
            container.RegisterInstance<IToolManager>(manager);
        return manager;
    }
}
