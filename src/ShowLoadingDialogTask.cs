
/// <summary>
/// Stops all music when a sound manager is registered and present, then opens the loading dialog.
/// The dialog reads its progress from this task's queue, and the task is queued as Stackable.
/// </summary>
public class ShowLoadingDialogTask : ContainerTask
{
    public ShowLoadingDialogTask()
    {
    }

    public override QueueType QueueType
    {
        get { return global::QueueType.Stackable; }
    }

    public override void Start()
    {
        base.Start();

        if (Container.IsRegistred<IFxSoundManager>() && (Container.Use<IFxSoundManager>().SoundManager != null))
        {
            Container.Use<IFxSoundManager>().MusicManager.StopAll();
        }

        var guiManager = Container.Use<IGuiManager>();
        var screenLoading = guiManager.CreateLoadingDialog<DialogLoadingMediator>();
        screenLoading.SetProgressProvider(Queue);
    }
}
