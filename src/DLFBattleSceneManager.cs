/*
 * Drives loading and teardown of the battle scene. Awake registers the manager in Locator and
 * prepares the time-shifting button and the optional memory chart. When the Arena01 level loads,
 * InitLoading shows the loading dialog and runs a task queue made of an optional league update and
 * the resource loads. When the queue completes, it builds the battle, league and avatar managers,
 * first switching back to the user's own room if a visit was active. League fight selections are
 * forwarded to the battle manager view, and ReturnToMainScene clears shared state and reloads the
 * app.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DLFBattleSceneManager : MonoBehaviour
{
    /// <summary>
    /// Progress shown on the loading dialog while the room switch runs before the managers are
    /// created.
    /// </summary>
    private const float SWICH_ROOM_PROGRESS = 0.6f;
    private const float LEAGUE_UPDATE_PROGRESS = 0.9f;
    private const string BATTLE_MANAGER_VIEW_NAME = "DLFBattleManagerView";
    private const string LEAGUE_MANAGER_NAME = "DLFLeagueManager";
    private const string AVATAR_LOADER_NAME = "DLFSocialAvatarLoader";
    /// <summary>
    /// Passed as the first argument of Timer.SetTime for the memory chart timer.
    /// </summary>
    private const int mChartUpdateTime = 3;

    private DialogLoadingMediator mLoadingScreen;
    [SerializeField] private Camera mRenderToTextureCamera;
    [SerializeField] private SimpleLineChart mLineChart;

    [SerializeField] private GameObject[] TeamPivots;
    [SerializeField] private GameObject TimeShiftingButton;
    [SerializeField] private GameObject mTimeShiftingButtonPrefab;
    [SerializeField] private GameObject mDialogLayer;

    private ManualTaskCompleter mUpdateLeagueTask;
    public DLFLeagueVeiwManagerController LeagueViewManager;
    public DLFBattleManagerViewController BattleManagerView;


    public static DLFSocialAvatarLoader DLFSocialAvatarLoader;

    public static EventOnBattleSceneStart PreviousBattleSceneWindow;
	private static EventOnBattleSceneStart mOpenBattleSceneWindowType;
	public static string LastBattleType;

	/// <summary>
	/// The setter stores the outgoing value in PreviousBattleSceneWindow first. For example, going
	/// from X to NONE leaves Previous = X. Assigning the same value twice makes Previous equal the
	/// current value.
	/// </summary>
	public static EventOnBattleSceneStart OpenBattleSceneWindowType
	{
		get 
		{
			return mOpenBattleSceneWindowType;
		}
		set 
		{
			PreviousBattleSceneWindow = mOpenBattleSceneWindowType;
			mOpenBattleSceneWindowType = value;
		}
	}

    /// <summary>
    /// There is no bounds check, so an index outside TeamPivots throws IndexOutOfRangeException.
    /// </summary>
    public GameObject getTeamPivot(int i)
    {
        return TeamPivots[i];
    }

    Timer timer;
    private void Awake()
    {
        GUIManager.I.InitNoEnv();
        // If no button is assigned in the inspector, one is instantiated from the prefab under the
        // dialog layer and kept hidden until ShowTimeShiftingButton.
        if (TimeShiftingButton == null)
        {
            TimeShiftingButton = NGUITools.AddChild(mDialogLayer, mTimeShiftingButtonPrefab);
            TimeShiftingButton.gameObject.SetActive(false);
        }

        Locator.BattleSceneManager = this;
        mRenderToTextureCamera.gameObject.SetActive(false);
        mRenderToTextureCamera.name = typeof (DLFDialogSelectDragonsTeamMediator).FullName;
        // The memory chart runs only when ShowLogButton is set. Otherwise the chart is disabled
        // and no timer is created.
        if (!Config.Instance.ShowLogButton)
        {
            if (mLineChart != null)
            {
                mLineChart.enabled = false;
            }
        }else
        {
            timer = Timer.Create<DummyTimer>();
            timer.OnTimeIsUp += MemoryCheckTimeUpHandler;
            timer.SetTime(mChartUpdateTime, 0);
        }
    }

    /// <summary>
    /// Each expiry appends the current used memory in MB to the line chart.
    /// </summary>
    void MemoryCheckTimeUpHandler(Timer _source)
    {
        mLineChart.AddValue(Core.GetUsedMemoryMb());
    }

    /// <summary>
    /// Removes the handlers added in InitLoading, CreateManagers and Awake, and clears the static
    /// avatar loader and Locator entry so they stop referring to this destroyed manager.
    /// </summary>
    private void OnDestroy()
    {
        if (mResourceLoader != null)
        {
            mResourceLoader.Uninit();
        }

        if (timer != null)
        {
            timer.OnTimeIsUp -= MemoryCheckTimeUpHandler;
            timer = null;
        }

        if (Locator.ResLoader != null)
        {
            Locator.ResLoader.OnDone -= OnLoadDone;
            Locator.ResLoader.OnFailed -= OnLoadFailed;
        }

        if (LeagueViewManager != null)
        {
            LeagueViewManager.OnFightSelected -= OnFightSelected;
            LeagueViewManager.OnFakeFightSelected -= OnFakeFightSelected;
            
        }
        LeagueViewManager = null;
        BattleManagerView = null;
        if (DLFSocialAvatarLoader != null){
            DLFSocialAvatarLoader.OnAvatarLoaded = null;
        }
        DLFSocialAvatarLoader = null;

        Locator.BattleSceneManager = null;
    }

    private void OnLevelWasLoaded(int _level)
    {
        // Only the Arena01 scene is handled; any other scene logs an error and skips loading.
        if (Application.loadedLevelName != "Arena01")
        {
            D.LogError("DLFBattleSceneManager.OnLevelWasLoaded called in " + Application.loadedLevelName + " scene");
            return;
        }

        // The loading dialog is created once and reused on later loads.
        if (mLoadingScreen == null)
            mLoadingScreen = GuiManager.I.CreateLoadingDialog<DialogLoadingMediator>();

        mResourceLoader.Init(mLoadingScreen);

        InitLoading();

        UserEventLog.LogEvent(UserEventType.dlf, 1f, "battle_scene_loading_end");
    }

    private void UpdateLeague(Action _onUpdateCompleted = null)
    {
        // Outside the battle scene, nothing is subscribed and no league update is requested.
        if (Locator.Updater.CurrentScene != GameScene.Battle) return;

        Locator.Player.League.OnLeagueUpdated += _onUpdateCompleted;

        DLFSharedLogicCommands.UpdateLeague();
    }

    private void OnFightSelected(string battleType, string enemyLeagueId, string enemyName, Texture enemyAvatar)
    {
        BattleManagerView.StartInitBattle(battleType, new Guilds.Models.UserId(enemyLeagueId), enemyName, enemyAvatar, mResourceLoader);
    }

    private void OnFakeFightSelected()
    {
        BattleManagerView.StartInitBattle(null, default(Guilds.Models.UserId), null, null, mResourceLoader);
    }

    public void InitLoading()
    {
        NGUITools.SetActive(mLoadingScreen.gameObject, true);
        mLoadingScreen.Progress = 0f;

        // QueueComlete calls OnAllTaskCompleted once every queued task, including the resource
        // loader's tasks, has finished.
        TaskQueue taskQueue = new TaskQueue();
        taskQueue.QueueComlete += OnAllTaskCompleted;
        // The manual league task is queued only while the league is unfinished; it is stopped in
        // OnLeagueUpdateCompleted.
        if (!DLFLeagueVeiwManagerController.CheckLeagueFinish())
        {
            mUpdateLeagueTask = new ManualTaskCompleter();
            taskQueue.AddTask(mUpdateLeagueTask);
            UpdateLeague(OnLeagueUpdateCompleted);
        }

        // The league loading list is built before the queue is handed to Locator.ResLoader, so its
        // tasks can join this queue.
        mResourceLoader.CreateLeagueLoadingList();

        Locator.ResLoader.OnDone += OnLoadDone;
        Locator.ResLoader.OnFailed += OnLoadFailed;
        Locator.ResLoader.SetTaskQueue(taskQueue);

        if (mLoadingScreen != null)
        {
            // The dialog's progress bar then follows the queue's progress.
            mLoadingScreen.SetProgressProvider(taskQueue);
        }

        // Started last, after every task and handler is in place.
        taskQueue.Start();
    }

    private void OnLeagueUpdateCompleted()
    {
        // Unsubscribes itself so a later league update does not run this again. The manual task is
        // stopped once and the field cleared, so a repeated call skips it.
        Locator.Player.League.OnLeagueUpdated -= OnLeagueUpdateCompleted;
        if (mUpdateLeagueTask != null)
        {
            mUpdateLeagueTask.Stop();
            mUpdateLeagueTask = null;
        }
    }

    private void OnLoadDone(ResourceLoader _source)
    {
        // Only OnDone is removed here; OnFailed stays subscribed until OnLoadFailed or OnDestroy.
        _source.OnDone -= OnLoadDone;
    }

    private void OnLoadFailed(ResourceLoader _source)
    {
        _source.OnDone -= OnLoadDone;
        _source.OnFailed -= OnLoadFailed;
        // Reports the failure as a lost connection with BUNDLE_DOWNLOAD_FAILED, using the
        // updater's standard OK handler.
        Locator.Updater.ShowErrorDialog("internetConnectionLostMessage",null, ServerError.BUNDLE_DOWNLOAD_FAILED, Locator.Updater.ErrorDialogOkPressedHandler);
    }

    private void OnAllTaskCompleted()
    {
        // Stops if the app is reloading, if a required Locator entry is missing, or if the scene
        // manager was already cleared, for example by ReturnToMainScene.
        if (Locator.Updater == null || Locator.Updater.mReloading || Locator.Player == null || Locator.BattleSceneManager == null)
            return;

        // With no visited user, the managers are built at once. Otherwise the visit id is cleared,
        // progress is set to 0.6 and the controller switches to Config.Instance.UserHybridId
        // before the managers are built.
        if (string.IsNullOrEmpty(Locator.VisitUserHybridId))
        {
            CreateManagers();
        }
        else
        {
            Locator.VisitUserHybridId = String.Empty;
            mLoadingScreen.Progress = SWICH_ROOM_PROGRESS;

            // Lets SharedController run its coroutines on this MonoBehaviour during the room
            // switch.
            Locator.SharedController.OnRoutineRequest += RoutineRequest;
            Locator.SharedController.OnSwitchRoomCompleted += OnSwitchRoomCompleted;
            Locator.SharedController.SwitchRoom(Config.Instance.UserHybridId);
        }
    }

	private void RoutineRequest(System.Collections.IEnumerator _enumerator)
	{
	    StartCoroutine(_enumerator);
	}

	private void OnSwitchRoomCompleted()
	{
		Locator.SharedController.OnRoutineRequest -= RoutineRequest;
		Locator.SharedController.OnSwitchRoomCompleted -= OnSwitchRoomCompleted;
		// Both handlers are removed so a later switch does not call back here. Managers are
		// created once Locale reports it is initialized.
		Locale.Instance.OnInitialized(CreateManagers);
	}

    /// <summary>
    /// Each manager is created only if missing, so a repeated call keeps the existing ones. If
    /// either prefab is absent from ResourceStorage, the method returns early: the loading dialog
    /// stays open and LeagueViewManager.Init is not called.
    /// </summary>
    private void CreateManagers()
    {
        if (BattleManagerView == null)
        {
            GameObject battleManagerViewSample = ResourceStorage.Instance.Get<GameObject>(BATTLE_MANAGER_VIEW_NAME);
            if (battleManagerViewSample == null)
            {
                return;
            }
            BattleManagerView = (Instantiate(battleManagerViewSample) as GameObject).GetComponent<DLFBattleManagerViewController>();
        }

        if (LeagueViewManager == null)
        {
            GameObject leagueManagerSample = ResourceStorage.Instance.Get<GameObject>(LEAGUE_MANAGER_NAME);
            if (leagueManagerSample == null)
            {
                return;
            }
            LeagueViewManager = (Instantiate(leagueManagerSample) as GameObject).GetComponent<DLFLeagueVeiwManagerController>();
            LeagueViewManager.OnFightSelected += OnFightSelected;
            LeagueViewManager.OnFakeFightSelected += OnFakeFightSelected;
        }
        
        if (DLFSocialAvatarLoader == null)
        {
            // Reuses an object already tagged for the avatar loader, or creates a new one. The
            // component is then added and the tag set so later lookups find this object.
            GameObject DLFSocialAvatarLoaderPrefab = GameObject.FindGameObjectWithTag(AVATAR_LOADER_NAME);
            if (DLFSocialAvatarLoaderPrefab == null)
            {
                DLFSocialAvatarLoaderPrefab = new GameObject(AVATAR_LOADER_NAME);
            }

            DLFSocialAvatarLoader = DLFSocialAvatarLoaderPrefab.AddComponent<DLFSocialAvatarLoader>();
            DLFSocialAvatarLoaderPrefab.tag = AVATAR_LOADER_NAME;
        }

        mLoadingScreen.Progress = 1f;

        // Closed, not only hidden: a hidden one stays the current dialog and the league map's dialogs queue behind it.
        GuiManager.I.CloseLoadingDialog();
        LeagueViewManager.Init();
    }

    public GameObject GetTimeShiftingButton()
    {
        return TimeShiftingButton;
    }

    /// <summary>
    /// Shown only if the button exists and fight speedup is enabled in Config.
    /// </summary>
    public void ShowTimeShiftingButton()
    {
        if (TimeShiftingButton != null && Config.Instance.FightSpeedupEnabled)
        {
            TimeShiftingButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Order of teardown: reset the window type, drop model listeners, stop audio and tweens, clear
    /// Locator and resource listeners, release unused resources, then reload the app. InCombat and
    /// SkipAuthentication are set after ReloadApp is requested.
    /// </summary>
    public void ReturnToMainScene()
	{
		OpenBattleSceneWindowType = EventOnBattleSceneStart.NONE;
	    
		UserEventLog.LogEvent(UserEventType.dlf, 1f, "battle_scene_unloading_start");
		Locator.GlobalModel.ActionDispatcher.RemoveListeners();
		((TickController)Locator.TickController).RestoreModelListeners();
        Locator.SoundManager.StopAll();
        Locator.MusicManager.StopAll();
		Holoville.HOTween.HOTween.Kill();

	    Locator.BattleSceneManager = null;
		Locator.ResLoader.RemoveAllListeners();
		ResourceStorage.Instance.ClearCounters();
		ResourceStorage.Instance.ClearUnused();
		
		Resources.UnloadUnusedAssets();

		PlayerPreferences.ClearAllEventsHandler();

		UserEventLog.LogEvent(UserEventType.dlf, 1f, "battle_scene_unloading_end");

		Locator.Updater.ReloadApp("Return to main from DLF");

		Locator.InCombat = true;
		Locator.Updater.SkipAuthentication = true;
	}

    
    /// <summary>
    /// Created together with this component; OnLevelWasLoaded initializes it with the loading
    /// dialog and OnDestroy uninitializes it.
    /// </summary>
    public DLFBattleResourcesLoader mResourceLoader = new DLFBattleResourcesLoader();
}
