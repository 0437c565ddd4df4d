/// <summary>
/// Stores the scene updater and native dialog manager in Locator, and resolves the device bridge
/// service without keeping it.
/// </summary>
public class CreateSceneUpdaterTask : ContainerTask
{
    public CreateSceneUpdaterTask()
    {
    }

    public override void Start()
    {
        base.Start();

        Locator.Updater = Container.Use<ISceneUpdater>();
        Container.Use<IDeviceBridgeService>();
        Locator.DialogManager = Container.Use<INativeDialogManager>();
    }
}
