/*
 * Starts battle resource loading by building the league list, listening on the resource loader and
 * enqueuing one sub-task per battle resource name. It then completes at once while loading
 * continues.
 */
using System.Collections.Generic;
using PriteRen.Loading;

public class LoadResourcesBattleSceneTask : ContainerAsyncTask
{
    public LoadResourcesBattleSceneTask()
    {
    }

    public override void Start()
    {
        base.Start();

        var loader = Container.Use<DLFBattleResourcesLoader>();
        loader.CreateLeagueLoadingList();

        // Each handler detaches both events, so only the first outcome is handled.
        Container.Use<ResourceLoader>().OnDone += OnLoadDone;
        Container.Use<ResourceLoader>().OnFailed += OnLoadFailed;
        
        Container.Use<ResourceManagerBase>().GetLoadList(GameScene.Battle).ForEach((string a) =>
        {
            Queue.AddTask(new LoadingResourceSubTask(a));
        });

        // Completes before the sub-tasks run; a later failure still reaches OnLoadFailed.
        CallComplete();
    }

    void OnLoadDone()
    {
        Container.Use<ResourceLoader>().OnDone -= OnLoadDone;
        Container.Use<ResourceLoader>().OnFailed -= OnLoadFailed;
    }

    void OnLoadFailed()
    {
        Container.Use<ResourceLoader>().OnDone -= OnLoadDone;
        Container.Use<ResourceLoader>().OnFailed -= OnLoadFailed;

        Locator.Updater.ShowErrorDialog(
            "internetConnectionLostMessage",
            null,
            ServerError.BUNDLE_DOWNLOAD_FAILED,
            () =>
            {
                Locator.Updater.ErrorDialogOkPressedHandler();
                // Once OK is pressed, the updater handles the dialog and this task is cancelled.
                CallCancel();
            }
        );
    }
}
