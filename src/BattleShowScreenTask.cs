/// <summary>
/// Opens the battle loading screen in its waiting state. The player's name comes from the data
/// center, and the enemy name and both avatars come from the start-battle proxy. Its queue type is
/// Stackable rather than Default.
/// </summary>
public class BattleShowScreenTask : ContainerTask
{
    public BattleShowScreenTask()
    {
    }

    public override QueueType QueueType
    {
        get { return global::QueueType.Stackable; }
    }

    public override void Start()
    {
        base.Start();

        var guiManager = Container.Use<IGuiManager>();
        var screenLoading = guiManager.CreateLoadingDialog<DLFScreenBattleLoadingMediator>();
        string playerName = Container.Use<IDataCenter>().PlayerModel.Name;
        IStartBattleProxy startBattleProxy = Container.Use<IStartBattleProxy>();
        screenLoading.Init(playerName, startBattleProxy.EnemyName, startBattleProxy.PlayerAvatar, startBattleProxy.EnemyAvatar, DLFScreenBattleLoadingMediator.ScreenState.WAITING_LOADING, null);
    }
}
