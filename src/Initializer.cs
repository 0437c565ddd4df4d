/*
 * Drives the game's startup sequence from shared-logic loading to a playable map, and tears it
 * down again. Init loads or reuses the shared logic loader; new loads go through authorization and
 * the session key before OnAuthorizedDone, while a reused loader goes straight there.
 * OnAuthorizedDone builds the network loader, then, once a user group id arrives, the shared
 * controller and DataCenter, and ContinueInit wires views, input, sound and services before
 * starting or replaying the shared controller's init. Completion builds GUI screens, raises Done
 * and grants rewards, while fixed batches of InitializingTask objects are stopped on a timer to
 * show loading progress.
 */
using System.Linq;
using Assets.Scripts.Common;
using UnityEngine;
using System;
using System.Collections.Generic;
using GameInput;
using Common.Models;

public class Initializer
{
    #region Constants

    /// <summary>
    /// Each batch's task count and the interval given to the timer between stops; SetTaskQueue
    /// builds the arrays from the counts and ProcessTasks passes the time to SetTime.
    /// </summary>
    private const int SHARED_LOGIC_TASK_COUNT = 4;
    private const float SHARED_LOGIC_TASK_TIME = 0.5f;

    private const int LOGIN_TASK_COUNT = 4;
    private const float LOGIN_TASK_TIME = 0.5f;

    /// <summary>
    /// Players at or below this level get their saved market category keys deleted and no elements
    /// marked known in CheckFirstTimeAppStart.
    /// </summary>
    private const int IGNORE_NEW_LABELS_PLAYER_LEVEL = 5;

    #endregion


	#region InjectFields
	public SharedController mSharedController;
	public DataCenter mDataCenter;
	public ToolManager mToolManager;
	protected MapMediator mMapMediator;
	protected GameObjectsMediator mGameObjectsMediator;
	public TickController mTickController;
	private MapView mMapView;
	protected DropManager mDropManager;
	protected GameCamera mGameCamera;
	protected ViewInput mViewInput;
	protected QuestHintAction mQuestHintAction;
    
    protected SoundManager mSoundManager;
    protected SoundManager mFXManager;

	private SwitchRoomController mSwitchRoomController;

	private ZeppelinScheduler mZeppelinScheduler;
	protected ZeppelinMover mZeppelinMover;
	protected DragonPreview mObjectPreviewSettings;

	private ServiceExecutor mExecutor;

	private UserGroup mUserGroup;


	private GiftsForReviewHelper mGiftsForReviewHelper;

	private Core mCore;

	private InitializingTask mTask;

	public GameDataLoader mNetController;
	/// <summary>
	/// The two progress batches created by SetTaskQueue; both stay null when it was never called,
	/// and the ProcessTasks calls skip them.
	/// </summary>
	private AAsyncTask[] mLoginTasks;
	private AAsyncTask[] mSharedLogicInitTasks;
	/// <summary>
	/// The batch the shared timer currently advances; FakeProgressTimerHandler and FinishTasks stop
	/// and null its entries in place.
	/// </summary>
	private AAsyncTask[] mProcessTasks;
	/// <summary>
	/// A single timer shared by both batches and created lazily by ProcessTasks; RemoveTimer
	/// detaches and nulls it once init completes.
	/// </summary>
	private Timer mTimer;
	public event Action<GameDataLoader> NetworkInitialized;
	public event Action Done;
	/// <summary>
	/// Static, so it counts Init calls across all instances for the life of the process;
	/// OnTutorComplete shows news and pack dialogs only while it is 1.
	/// </summary>
	private static uint NumInitCalls;

	private NativeDialogManager mDialogManager;
	private Authorizer mAuthorizer;

	private ASharedLogicLoader mSharedScriptingFactory;

	#endregion

	/// <summary>
	/// Reuses the executor registered in Locator.Services when one exists, otherwise creates a new
	/// one; ContinueInit initializes whichever it holds.
	/// </summary>
	public Initializer(Core _core)
	{
		mExecutor = Locator.Services != null ? (ServiceExecutor)Locator.Services : new ServiceExecutor();
		mCore = _core;
	}

	/// <summary>
	/// Must run before Init for progress to show: adds four login tasks and then four shared-logic
	/// tasks to the queue, in that order. They are stopped one per timer tick by ProcessTasks, or
	/// all at once by FinishTasks.
	/// </summary>
	public void SetTaskQueue(TaskQueue _taskQueue)
	{
		mLoginTasks = new AAsyncTask[LOGIN_TASK_COUNT];
		for (int i = 0; i < mLoginTasks.Length; i++)
		{
			mLoginTasks[i] = new InitializingTask();
			_taskQueue.AddTask(mLoginTasks[i], false);
		}

		mSharedLogicInitTasks = new AAsyncTask[SHARED_LOGIC_TASK_COUNT];
		for (int i = 0; i < mSharedLogicInitTasks.Length; i++)
		{
			mSharedLogicInitTasks[i] = new InitializingTask();
			_taskQueue.AddTask(mSharedLogicInitTasks[i], false);
		}
	}

	/// <summary>
	/// Only the first Init in a process, or one after the loader was cleared, loads shared logic
	/// and authorizes. Later calls pass the existing loader straight to OnAuthorizedDone, skipping
	/// the session request and the login progress batch.
	/// </summary>
	public void Init(InitializingTask _task, NativeDialogManager _cdm, Authorizer _auth)
	{
		NumInitCalls++;
		mAuthorizer = _auth;
		mDialogManager = _cdm;
		mTask = _task;
		SetupNotifications();
		if (Locator.SharedLogicLoader == null)
		{
            SharedLogicLoader loader = new SharedLogicLoader();
			Locator.SharedLogicLoader = loader;
			// The handler is attached before Load so a synchronous LogicLoaded is not missed;
			// Destroy detaches it.
			loader.LogicLoaded += OnLogicLoaded;
			loader.Load();
		}
		else
		{
			OnAuthorizedDone((ASharedLogicLoader)Locator.SharedLogicLoader);
		}
	}

    
    /// <summary>
    /// Needs mSharedController, which is only assigned inside the user-group callback in
    /// OnAuthorizedDone.
    /// </summary>
    public void OnLoadingComplete()
    {
        ContextEventDispatcher contextEvents = (ContextEventDispatcher)mSharedController.ContextEvents;
        if (contextEvents != null)
        {
            contextEvents.AllowGuiEventProcessing();
        }
    }

    #region GiftsWarnings

    //These flags are needed for showing error alerts after player closes ShowDailyRewardDialog()
    public bool GiftTimerWarning { get; private set; }
    /// <summary>
    /// Set by CheckGifts from shared-logic limit queries only when gifts were received;
    /// OnTutorComplete shows a dialog for each one that is true and then clears both.
    /// </summary>
    public bool GiftCounterWarning { get; private set; }

    public void ResetGiftWarnings()
    {
        GiftCounterWarning = false;
        GiftTimerWarning = false;
    }

    #endregion

    /// <summary>
    /// Runs as the tutorial-complete callback handed to TutorialHelper and does nothing outside the
    /// local map. It claims pending ad rewards, checks the daily reward, gifts and invite rewards,
    /// then shows review dialogs; news and pack dialogs appear only on the first Init of the
    /// process.
    /// </summary>
    public void OnTutorComplete()
    {
        if (SocialManager.Instance.MapState != MapSocialState.LOCAL_MAP)
            return;

        if (AdRewardManager.AdReward != null)
            AdRewardManager.AdReward.GetReward();

        SharedLogicCommands.CheckDailyReward();

        // The player model's daily reward index is -1 when CheckDailyReward left nothing to show,
        // so the daily dialog is queued only otherwise.
        if (((PlayerModel)mDataCenter.PlayerModel).CurrentDailyRewardIndex != -1)
        {
            GUIManager.I.Dialog.ShowDialog<DialogDailyRewardMediator>(null, ShowMethod.Queued,
                _dialog =>
                {
                    _dialog.Init();
                }
               );
        }

        CheckGifts();
        Locator.Container.Use<IAdReward>().CheckRewards();

        // Warnings and invite-gift rewards are only shown outside the tutorial; during it the
        // flags stay set for a later call.
        if (!TutorialModel.InTutorial)
        {

            //Critical front
            if (GiftTimerWarning)
            {
                // AddFront puts these error dialogs ahead of the queued daily reward dialog.
                DialogYesNoMediator _dialog = GUIManager.I.Dialog.ShowDialog<DialogYesNoMediator>(null, ShowMethod.AddFront);

                _dialog.InitOK(
                    Locale.Instance.GetString(("gift_dialog_title")),
                    Locale.Instance.GetString(("gift_sender_error_text")),
                    "close",
                    false
                    );
                _dialog.OnConfirm += _obj =>
                {

                };
            }

            if (GiftCounterWarning)
            {
                DialogYesNoMediator _dialog = GUIManager.I.Dialog.ShowDialog<DialogYesNoMediator>(null, ShowMethod.AddFront);

                _dialog.InitOK(
                    Locale.Instance.GetString(("gift_dialog_title")),
                    Locale.Instance.GetString(("gift_counter_error_text")),
                    "close",
                    false
                    );
                _dialog.OnConfirm += _obj =>
                {

                };
            }
            ResetGiftWarnings();

            

            GameCurrency gifts = SharedLogicQuery.GetInviteGiftReward();

            if (gifts != null)
            {
	            
                // The reward dialog is queued only if either the game or the real currency balance
                // of the invite reward is positive; an all-zero reward shows nothing.
                if (GameCurrencyResources.GameCurrencyTools.GetGameBalane(gifts) > 0 || GameCurrencyResources.GameCurrencyTools.GetRealBalane(gifts) > 0)
                    GUIManager.I.Dialog.ShowDialog<DialogQuestCompleteMediator>(null, ShowMethod.Queued,
                        _dialog =>
                        {
                            _dialog.InitGiftReciever(GameCurrencyResources.GameCurrencyTools.GetRealBalane(gifts), GameCurrencyResources.GameCurrencyTools.GetGameBalane(gifts), new Dictionary<string, string>());
                        }
                       );
            }
        }

        // A new helper is made on each call, so the gift and rate-us checks run every time; at
        // most one of the two dialogs is shown.
        mGiftsForReviewHelper = new GiftsForReviewHelper(mDataCenter.PlayerModel, mDataCenter.MapProxy, mDataCenter.Definitions, mDialogManager.ActionListener);

        if (mGiftsForReviewHelper.ShouldShowGiftDialog())
            mGiftsForReviewHelper.ShowGiftDialog();
        else if (mGiftsForReviewHelper.ShouldShowRateUsDialog())
            mGiftsForReviewHelper.ShowRateUsDialog();

        if (NumInitCalls > 1)
            return;
		
        NewsDefinition news = mDataCenter.Definitions.News;

        if (news.HasNews)
        {	
            // The banner dialog is queued if the server news is newer than the player's last seen
            // timestamp, or if local preferences record that banners were never seen.
            if(mDataCenter.PlayerModel.LastSeenBannerTimestamp < news.LatestTimeStamp || !PlayerPreferences.HasSeenBanners())
            {
                GUIManager.I.Dialog.ShowDialog<DialogNewsMediator>(null, ShowMethod.Queued,
                    _dialog =>
                    {
                        _dialog.Init();
                    }
                   );
            }
        }

        // The active pack is chosen by player level and shown only when it has at least one
        // purchase entry.
        PackDefinition pack = mDataCenter.Definitions.PacksDefinition.GetActivePack(mDataCenter.PlayerModel.Level);

        if (pack != null && pack.IapInfos.Count > 0)
            GUIManager.I.Dialog.ShowDialog<DialogPacksMediator>(null, ShowMethod.Queued,
                    _dialog =>
                    {
                        _dialog.Init();
                    }
                   );
    }

	/// <summary>
	/// LogicLoaded callback: stores the loader for SessionReceived and Uninit, then starts
	/// authorization.
	/// </summary>
	private void OnLogicLoaded(ASharedLogicLoader _sharedScriptingFactory)
	{
		mSharedScriptingFactory = _sharedScriptingFactory;
		Authorize(mSharedScriptingFactory);
	}

	private void SetupNotifications()
	{
		if (Locator.DeviceBridge != null)
		{
			Locator.DeviceBridge.ShowNotificationDialog();
		}
	}

	/// <summary>
	/// Closes the initializing loading event, opens the session-receiving event and its timer, then
	/// requests a session key; SessionReceived continues the chain.
	/// </summary>
	private void Authorize(ASharedLogicLoader _sharedScriptingFactory)
	{
		D.Log("Initializer.Authorize");

		// A configured crash build crashes here, before any session work.
		if (Config.Instance.CrashBuild == Config.CrashBuildOption.CRASH_BEFORE_INIT)
		{
			SocialReportManager.CrashWithUncaughtException();
		}
		UserEventLog.LogEvent(UserEventType.loading_evt, default(float?), EvtLoadingSender.LoadingEvent._060_initializing.ToString(), "100", TimeTracker.Instance.End(EvtLoadingSender.LoadingEvent._060_initializing.ToString()).ToString());
		UserEventLog.LogEvent(UserEventType.loading_evt, default(float?), EvtLoadingSender.LoadingEvent._061_session_recieving.ToString(), "000", "0");
		TimeTracker.Instance.Start(EvtLoadingSender.LoadingEvent._061_session_recieving.ToString());
		mAuthorizer.GetSessionKey(SessionReceived, Locator.Updater.SkipAuthentication);
		// The skip flag applies to this one request only; resetting it makes a later Authorize
		// authenticate normally.
		Locator.Updater.SkipAuthentication = false;
	}

	/// <summary>
	/// Session callback: starts login progress, stores the session id and auth key in Config and
	/// saves authorizer state before OnAuthorizedDone, so the network loader built there sees them.
	/// UserEventRequest is initialized only after that.
	/// </summary>
	private void SessionReceived(DLSession _session)
	{
		UserEventLog.LogEvent(UserEventType.loading_evt, default(float?), EvtLoadingSender.LoadingEvent._061_session_recieving.ToString(), "100", TimeTracker.Instance.End(EvtLoadingSender.LoadingEvent._061_session_recieving.ToString()).ToString());
		if (mLoginTasks != null)
		{
			ProcessTasks(mLoginTasks, LOGIN_TASK_TIME);
		}
		D.Log("session in da place");
		Config.Instance.SetAuthorizationInfo(_session.SessionId, _session.AuthKey);
		mAuthorizer.SaveState();
		OnAuthorizedDone(mSharedScriptingFactory);
		UserEventRequest.Init(mAuthorizer);
		// An empty stored value marks the first start on this device; the preference is then
		// written and saved, so the apa event is logged once per install.
		if (string.IsNullOrEmpty(PlayerPrefs.GetString("apa_first_start")))
		{
			PlayerPreferences.SetPreference("apa_first_start", "apa_first_start");
			PlayerPrefs.Save();
			UserEventLog.LogEvent(UserEventType.apa);
		}
	}

	/// <summary>
	/// Reuses the Locator transport when present, otherwise builds a GameDataLoader. It then always
	/// drops any existing shared controller and asynchronously fetches the user group id before
	/// building a fresh controller and DataCenter.
	/// </summary>
	private void OnAuthorizedDone(ASharedLogicLoader _sharedScriptingFactory)
	{
		D.Log("OnAuthorizedDone");
		UserEventLog.LogEvent(UserEventType.loading_evt, default(float?), EvtLoadingSender.LoadingEvent._062_transport_creating.ToString(), "000", "0");
		TimeTracker.Instance.Start(EvtLoadingSender.LoadingEvent._062_transport_creating.ToString());
		if (Locator.Transport == null)
		{
			mNetController = new GameDataLoader(mAuthorizer, mDialogManager);
			// Only a newly created loader is hooked to the updater's reload handler; a reused one
			// is assumed to keep its earlier subscription.
			mNetController.OnReload += Locator.Updater.GameDataLoaderOnReload;
		}
		else
		{
			mNetController = (GameDataLoader)Locator.Transport;
			mNetController.SaveGameDataImmidiately(false);
		}
		UserEventLog.LogEvent(UserEventType.loading_evt, default(float?), EvtLoadingSender.LoadingEvent._062_transport_creating.ToString(), "100", TimeTracker.Instance.End(EvtLoadingSender.LoadingEvent._062_transport_creating.ToString()).ToString());

		// Subscribers get the loader before the shared controller exists.
		if (NetworkInitialized != null)
		{
			NetworkInitialized(mNetController);
		}

		if (Locator.SharedController != null) {

			// Uninit and null make the following branch always build a new controller.
			Locator.SharedController.Uninit();
			Locator.SharedController = null;
		}


		if (Locator.SharedController == null)
		{
			UserEventLog.LogEvent(UserEventType.loading_evt, default(float?), EvtLoadingSender.LoadingEvent._063_group_request.ToString(), "000", "0");
			TimeTracker.Instance.Start(EvtLoadingSender.LoadingEvent._063_group_request.ToString());
			if (mUserGroup == null)
			{
				// The group is created once per instance and reused on reinit; Uninit and Destroy
				// release it.
				mUserGroup = new UserGroup(PlayerPreferences.SqSessionId, Config.Instance.UserHybridId);
			}

			// Everything below runs inside the group-id callback, so DataCenter and the shared
			// controller stay null until it fires.
			mUserGroup.GetId(_groupId => 
			{
				UserEventLog.LogEvent(UserEventType.loading_evt, default(float?), EvtLoadingSender.LoadingEvent._063_group_request.ToString(), "100", TimeTracker.Instance.End(EvtLoadingSender.LoadingEvent._063_group_request.ToString()).ToString());
				ContextEventDispatcher _contextEvents = new ContextEventDispatcher();
				mSharedController = new SharedController(_sharedScriptingFactory,
															_contextEvents,
															mNetController, 
															_groupId);
				// The static command, query and cheat façades are pointed at the new controller
				// before anything else uses them.
				SharedLogicCommands.Init(mSharedController);
				SharedLogicQuery.Init(mSharedController);
				ActiveEventsHolder.Register(Locator.Container);
				CheatCommands.Init(mSharedController);

				// InitCompleted and InitFailed are attached here, before ContinueInit calls Init
				// on the controller, so neither event can be missed; both handlers detach
				// themselves.
				mSharedController.InitCompleted += SharedControllerOnInitCompleted;
				mSharedController.OnRoutineRequest += mCore.OnRoutineRequest;
				mSharedController.InitFailed += SharedControllerOnInitFailed;

				mDataCenter = new DataCenter(_contextEvents, _sharedScriptingFactory.GetDefinitions(), mSharedController, mDialogManager.ActionListener);

				// Registered right after DataCenter exists, so nursery objects created during the
				// shared controller's init are also tracked.
				RegisterNurseryLifeCycleListener();

				if (mSharedLogicInitTasks != null)
				{
					ProcessTasks(mSharedLogicInitTasks, SHARED_LOGIC_TASK_TIME);
				}
				ContinueInit(_sharedScriptingFactory, false);
	        });
		}
		else
		{
			mSharedController = (SharedController)Locator.SharedController;
			mSharedController.OnRoutineRequest += mCore.OnRoutineRequest;
			mDataCenter = (DataCenter)Locator.GlobalModel;
			ContinueInit(_sharedScriptingFactory, true);
		}
	}

	/// <summary>
	/// Builds the map view, camera, input, tools, tutorial, tick controller, mediators, sound and
	/// service wiring from the DataCenter, then starts the game. A visit id switches into another
	/// user's room; otherwise Init runs on a fresh controller, or completion is replayed when
	/// shared logic is already up.
	/// </summary>
	private void ContinueInit(ASharedLogicLoader _sharedScriptingFactory, bool _sharedLogicInited)
	{
		mMapView = new MapView();
		MapObjectViewFactory _mapObjectViewFactory = new MapObjectViewFactory(mDataCenter.MapProxy.CellSize);

		mViewInput = new ViewInput();
		mGameCamera = new GameCamera(mViewInput);
		// Camera input is limited to zoom and turn filters combined as bit flags.
		mGameCamera.SphereMover.Filters = CameraMover.InputFilter.ZoomFilter | CameraMover.InputFilter.TurnFilter;

        IToolBox toolBox = new ToolBox();
		mToolManager = toolBox.GetToolManager(mMapView, mDataCenter, _mapObjectViewFactory, mSharedController, mGameCamera);
		mViewInput.RegisterToolManger(mToolManager);

		EventMapManager.Instance.Init();

		// should be placed after mToolManager initialization.
		TutorialLogger.Instance.Init(mDataCenter.TutorialModel);

		mDataCenter.TutorialModel.SetData(new TutorialHelper(mDataCenter.GameObjectsProxy, mMapView, mViewInput, mGameCamera, mToolManager, OnTutorComplete, mDataCenter.TutorialModel.SkipTutorial), mSharedController, mToolManager);

		// An existing tick controller in Locator is reused and re-registered, and Init is called
		// either way.
		mTickController = Locator.TickController != null ? (TickController)Locator.TickController : new TickController(mSharedController, mDataCenter.MapProxy, mDataCenter.GameObjectsProxy, mSharedController, mDataCenter.PlayerModel);
		Locator.TickController = mTickController;
		mTickController.Init();


		mMapMediator = new MapMediator(mDataCenter.MapProxy, mMapView, _mapObjectViewFactory, mDataCenter.PlayerModel); //MUST be created before sharedController.Init()

		mSharedController.OnSwitchRoomCompleted += mMapMediator.SwitchRoomCompleted; // MUST be BEFORE mSharedController.Init() #2350

		mGameObjectsMediator = new GameObjectsMediator(mDataCenter.GameObjectsProxy, mMapView);


		// Drop manager lives on its own new scene object.
		mDropManager = new GameObject("DropManager").AddComponent<DropManager>();
		mDropManager.Init(mMapView, mDataCenter);

		mGameCamera.RegisterWorldBoundsModel(mDataCenter.WorldBoundsProxy);

		// The zeppelin prefab loads through a callback; OnZeppelinLoaded wires it whenever it
		// arrives, possibly after this method returns.
		ResourceStorage.Instance.Get<GameObject>("Zeppelin", OnZeppelinLoaded, false);

		// Music uses a prefab copy, while effects use a bare new object; both are published in
		// Locator before ClearAudioSources and FxSoundManager.Create use them.
		mSoundManager = GetComponenetFromResources<SoundManager>("MusicSoundManager");
		mSoundManager.Id = "sound_manager";
		mFXManager = new GameObject("FXSoundManager").AddComponent<SoundManager>();
		mFXManager.Id = "fx_manager";

		Locator.MusicManager = mSoundManager;
		Locator.SoundManager = mFXManager;

		SoundManager.ClearAudioSources();
		FxSoundManager.Create(mFXManager, mSoundManager);

		// The executor is initialized before DataCenter, SocialManager and the network loader
		// receive it.
		mExecutor.Init(mSharedController, mDataCenter.PlayerModel);
		mDataCenter.SetServiceExecutor(mExecutor);
		SocialManager.Instance.Init(mExecutor, mDataCenter.PlayerModel);
		mNetController.SetServiceExecutor(mExecutor);
		mDataCenter.BuyWealthHandler = new BuyWealth(_sharedScriptingFactory.GetDefinitions().ProductsTable, mExecutor, mSharedController);

		ModelHelper.SetData(mDataCenter.MapProxy, mDataCenter.PlayerModel);
		ObjectViewQuery.SetData(mDataCenter.GameObjectsProxy, mMapView, mDataCenter.Definitions);
		ObjectModelQuery.SetData(mDataCenter.MapProxy, mDataCenter.GameObjectsProxy, mDataCenter.Definitions);

		PublishHelper.Init(mDataCenter);

		if (!string.IsNullOrEmpty(Locator.VisitUserHybridId))
		{
			mSharedController.OnSwitchRoomCompleted += SwitchRoomCompletedHandler; // done only on start (#1562)
			mSharedController.InitSwitchRoom(mDataCenter.OptionsModel, Locator.VisitUserHybridId);
		}
		else
		{
			if (!_sharedLogicInited)
			{
				mSharedController.Init(mDataCenter.OptionsModel);
			}
			else
			{
				// With shared logic already inited no InitCompleted will come, so completion is
				// run directly, and the proxies resend their events so the new view factory builds
				// views for existing objects.
				SharedControllerOnInitCompleted();
				mDataCenter.MapProxy.ResendEventsForViewFactory();
				mDataCenter.GameObjectsProxy.ResendEventsForViewFactory();
			}
		}
	}

	/// <summary>
	/// One-shot handler: it only detaches itself after the first room switch.
	/// </summary>
	private void SwitchRoomCompletedHandler()
	{
		mSharedController.OnSwitchRoomCompleted -= SwitchRoomCompletedHandler;
	}

	/// <summary>
	/// Both methods return silently if DataCenter or its map proxy is missing, so Uninit is valid
	/// before init finished.
	/// </summary>
	private void RegisterNurseryLifeCycleListener()
	{
		if (mDataCenter == null || mDataCenter.MapProxy == null)
		{
			return;
		}

		mDataCenter.MapProxy.OnObjectCreated += HandleObjectCreated;
		mDataCenter.MapProxy.OnObjectRemoved += HandleObjectRemoved;
	}

	private void UnregisterNurseryLifeCycleListener()
	{
		if (mDataCenter == null || mDataCenter.MapProxy == null)
		{
			return;
		}

		mDataCenter.MapProxy.OnObjectCreated -= HandleObjectCreated;
		mDataCenter.MapProxy.OnObjectRemoved -= HandleObjectRemoved;
	}

	/// <summary>
	/// Only nursery objects are tracked; each gets LogNewDragon attached on creation and detached
	/// on removal.
	/// </summary>
	private void HandleObjectCreated(GameModelEvent _obj)
	{
		NurseryMapObjectModel _nurseryModel = mDataCenter.MapProxy.GetObjectModel(_obj.Id) as NurseryMapObjectModel;

		if (_nurseryModel == null)
		{
			return;
		}

		_nurseryModel.OnNewDragonPlaced += LogNewDragon;
	}

	private void HandleObjectRemoved(GameModelEvent _obj)
	{
		NurseryMapObjectModel _nurseryModel = mDataCenter.MapProxy.GetObjectModel(_obj.Id) as NurseryMapObjectModel;

		if (_nurseryModel == null)
		{
			return;
		}

		_nurseryModel.OnNewDragonPlaced -= LogNewDragon;
	}

	/// <summary>
	/// Logs a rare-egg event when a placed dragon's rarity is Legendary or higher in the Rarity
	/// enum order; objects whose definition is not a DragonDefinition are ignored.
	/// </summary>
	private void LogNewDragon(DragonLocationModel _source, int _dragonId)
	{
		DragonDefinition _dragonDefinition = mDataCenter.GameObjectsProxy.GetObjectModel(_dragonId).DefinitionBase as DragonDefinition;

		if (_dragonDefinition == null)
		{
			return;
		}

		if (_dragonDefinition.Rarity >= Rarity.Legendary)
		{
			UserEventLog.LogEvent(UserEventType.get_rare_egg, default(float?), _dragonDefinition.TypeId);
		}
	}

	/// <summary>
	/// A null prefab leaves the zeppelin fields null, which Destroy's checks tolerate.
	/// </summary>
	private void OnZeppelinLoaded(GameObject _zeppelin)
	{
		if (_zeppelin == null)
		{
			return;
		}
		// Spawned far from the map at (1000, 1000, 1000) until the scheduler starts a journey.
		GameObject _instZeppelin = Instantiator.Instance.Instantiate("gameObjects", _zeppelin, new Vector3(1000.0f, 1000.0f, 1000.0f), Quaternion.identity);
		mZeppelinMover = _instZeppelin.GetComponent<ZeppelinMover>();
		mDataCenter.WorldBoundsProxy.WorldBoundsChanged += mZeppelinMover.OnWorldBoundsChanged;
        // Reinitializing after the subscription lets any WorldBoundsChanged it raises reach the
        // mover.
        mDataCenter.WorldBoundsProxy.ReinitWorldBounds();
        mZeppelinScheduler = _instZeppelin.transform.FindChild("ZeppelinScheduler").GetComponent<ZeppelinScheduler>();
		// Two-way link: the scheduler starts the mover and the mover reports journey completion
		// back.
		mZeppelinScheduler.StartZeppelin += mZeppelinMover.OnZeppelinStart;
		mZeppelinMover.JourneyComplete += mZeppelinScheduler.OnZeppelinJourneyComplete;
	}

	/// <summary>
	/// Does nothing without an InAppPurchase in the scene. Old callbacks are removed before the
	/// updater's handler is attached, then each product id stored in preferences is passed to that
	/// handler with empty extra fields before Init runs.
	/// </summary>
	private void InitInAppPurchase()
	{
		InAppPurchase _inAppPurchase = UnityEngine.Object.FindObjectOfType(typeof(InAppPurchase)) as InAppPurchase;
		if (_inAppPurchase != null)
		{
			_inAppPurchase.UnsubscribeCallbacks();
			_inAppPurchase.mOnOperationSucceed += Locator.Updater.IapPurchaseSucceededHandler;
			foreach (string _productId in PlayerPreferences.GetIapInfos())
			{
				Locator.Updater.IapPurchaseSucceededHandler(_productId, string.Empty, string.Empty, string.Empty);
			}
			_inAppPurchase.Init(mDataCenter.Definitions.ProductsTable, mDataCenter.Definitions.PacksDefinition);
		}
	}

	private void RequestLeaderboards()
	{
		// Stub is the completion callback; Destroy unsubscribes it from the leaderboard event.
		SocialManager.Instance.GetLeaderboards(Stub, true);
	}

	private void Stub()
	{
		
	}

	/// <summary>
	/// Sends habitat, dragon, resource and island counts plus the user id as one stats event; it
	/// runs from the locale callback in InitGameObjects once screens exist.
	/// </summary>
	private void SendUserStats()
	{
		UserEventLog.LogEvent(UserEventType.cpu_data_dragonlands,
				string.Empty,
				default(float?),
				mDataCenter.MapProxy.GetMapObjectsOfMapItemType("habitat").Count.ToString(),
				mDataCenter.GameObjectsProxy.Dragons.Length.ToString(),
				mDataCenter.PlayerModel.Resources.TotalCount.ToString(),
				Config.Instance.UserHybridId,
				mDataCenter.GameObjectsProxy.Islands.Length.ToString());
	}

	/// <summary>
	/// Final client-side setup after shared init completes: input listeners, quest hints,
	/// time-ranged definitions, market data, social id tracking, then GUI. _onDone fires only after
	/// Locale is initialized and the main screens exist, and the initializing task is stopped just
	/// before it.
	/// </summary>
	private void InitGameObjects(Action _onDone)
	{
		InputManager.Instance.AddListener(mGameCamera.Listener);
		InputManager.Instance.AddListener(mViewInput.Listener);
		mObjectPreviewSettings = GetComponenetFromResources<DragonPreview>("ObjectPreviewSettings");

		QuestHintPool _questHintPool = new QuestHintPool();
		Locator.Container.RegisterInstance<IQuestHintPool>(_questHintPool);
		mQuestHintAction = new QuestHintAction(_questHintPool);
		// Packs, events and hidden events are all handed to the tick controller so their time
		// ranges are tracked.
		mTickController.RegisterTimeRanged(mDataCenter.Definitions.PacksDefinition.Packs.ToArray());
		mTickController.RegisterTimeRanged(mDataCenter.Definitions.Events.Values.ToArray());
		mTickController.RegisterTimeRanged(mDataCenter.Definitions.HiddenEventTable.HiddenEvents.Values.ToArray());


        SharedLogicCommands.CleanClaws();

		MarketInitializer.Instance.Init(mDataCenter);

		MarketDataWrapper _marketDataWrapper = new MarketDataWrapper();
		_marketDataWrapper.Init(mDataCenter.Definitions, (PlayerModel)mDataCenter.PlayerModel);

		UserEventLog.Player = mDataCenter.PlayerModel;

		// #1827
		string _prevSocialId = PlayerPreferences.LastSocialId;
		// With no stored id the current one is stored, so no change is detected; otherwise the new
		// id is saved while the local copy keeps the old one for the check below.
		string _currSocialId = SocialManager.Instance.LocalUser.SocialId;
		D.Log(string.Format("{0} -> {1}", _prevSocialId, _currSocialId));
		if (string.IsNullOrEmpty(_prevSocialId))
		{
			_prevSocialId = _currSocialId;
			PlayerPreferences.LastSocialId = _prevSocialId;
		}
		if (_prevSocialId != _currSocialId)
		{
			PlayerPreferences.LastSocialId = _currSocialId;
		}

		// Runs at the app's first start or when the social id changed.
		// CheckFirstTimeAppStart itself sets the flag to false. A changed id forces the labels to
		// be rebuilt.
		if (PlayerPreferences.IsAppStartedFirstTime || _prevSocialId != _currSocialId)
		{
			CheckFirstTimeAppStart(_marketDataWrapper, _prevSocialId != _currSocialId);
		}

		mSwitchRoomController = new SwitchRoomController(mSharedController, mGameCamera);
		GUIManager.I.Init(mDataCenter, mToolManager, mViewInput, mGameCamera, mMapView, mQuestHintAction, mCore, mSwitchRoomController);
		mQuestHintAction.SetEnvironment(mSwitchRoomController);

		// instantiate screens at the end
		Locale.Instance.OnInitialized(() =>
		{
			// If the GUI was torn down before the locale finished, the callback exits, so mTask is
			// not stopped and _onDone never runs.
			if (GUIManager.I == null || GUIManager.I.Screen == null)
				return;

			ScreenPlayerMediator _screenPlayer = GUIManager.I.Screen.ShowScreen<ScreenPlayerMediator>(true);
			_screenPlayer.Init();

			ScreenMainMediator _screenMain = GUIManager.I.Screen.ShowScreen<ScreenMainMediator>(false);
			_screenMain.Init(_marketDataWrapper);

			MarketController.Init(mDataCenter, mToolManager, mMapView, mGameCamera);

			SendUserStats();

			mTask.Stop();
			_onDone();
		});
	}

    /// <summary>
    /// Clears the first-start flag and resets market new-label state from the saved category keys.
    /// At or below the level limit the keys are deleted and nothing is marked; above it an unforced
    /// run exits if any key exists, while a forced run deletes them all. Elements whose minimum
    /// level value is at most the player level are then marked known and saved; for a level 7
    /// player an element at 6 is marked and one at 10 is not.
    /// </summary>
    private void CheckFirstTimeAppStart(MarketDataWrapper _marketDataWrapper, bool _force = false)
    {
        PlayerPreferences.IsAppStartedFirstTime = false;

        // #2075
        if (mDataCenter.PlayerModel.Level <= IGNORE_NEW_LABELS_PLAYER_LEVEL)
        {
            foreach (var categoryPair in _marketDataWrapper.mItemsTypeIdsByCategory)
            {
                if (PlayerPreferences.HasPreferenceValue(categoryPair.Key))
                {
                    PlayerPreferences.DeleteKey(categoryPair.Key);
                }
            }
            return;
        }
        else
        {
            if (!_force)
            {
                foreach (var categoryPair in _marketDataWrapper.mItemsTypeIdsByCategory)
                {
                    if (PlayerPreferences.HasPreferenceValue(categoryPair.Key))
                    {
                        return;
                    }
                }
            } else {
                foreach (var categoryPair in _marketDataWrapper.mItemsTypeIdsByCategory)
                {
                    if (PlayerPreferences.HasPreferenceValue(categoryPair.Key))
                    {
                        PlayerPreferences.DeleteKey(categoryPair.Key);
                    }
                }
            }
        }

        // Mark element as known by default for level > 5
        foreach (string _typeId in _marketDataWrapper.mMarketElementsTypeIds)
        {
            ObjectDefinition _def = mDataCenter.Definitions.GetDefinition<ObjectDefinition>(_typeId);
            if (_def == null)
            {
                return;
            }
            if (Locator.Def.IsDefMinLevelRestrict(_def) <= Locator.Player.Level)
            {
                mDataCenter.MarketNewLabelsModel.MarkElementKnown(_def);
            }
        }
        mDataCenter.MarketNewLabelsModel.Save();
    }


	/// <summary>
	/// Runs only when the local user is authenticated; received gifts go to shared logic with the
	/// tutorial flag and are then cleared from the source. Null gifts become an empty dictionary,
	/// and the warning flags are updated only when at least one gift arrived.
	/// </summary>
	private void CheckGifts()
	{
		D.Log("Gifts initializing... TutorialModel.InTutorial:" + TutorialModel.InTutorial);
		//707, #1514
		if (SocialManager.Instance.LocalUser.AuthenticatedInGameCenter)
		{
			Dictionary<string, string> _giftInfos = PlayGameServices.GetGifts();
			if (_giftInfos == null)
				_giftInfos = new Dictionary<string, string>();
			SharedLogicCommands.SetInviteGifts(_giftInfos, TutorialModel.InTutorial);

			PlayGameServices.ClearGifts();

			if (_giftInfos.Count > 0)
			{
				GiftCounterWarning = SharedLogicQuery.HasReachedInviteGiftsPerDayLimit();
				GiftTimerWarning = SharedLogicQuery.HasReachedInviteForUserLimit();
			}
		}
	}

	/// <summary>
	/// Both handlers detach first so completion runs once. Progress tasks are all stopped and the
	/// timer removed before IAP, leaderboards and game objects start.
	/// </summary>
	private void SharedControllerOnInitCompleted()
	{
		mSharedController.InitFailed -= SharedControllerOnInitFailed;
		mSharedController.InitCompleted -= SharedControllerOnInitCompleted;

		// At level 5 or above the rate-us flag is forced on only when the stored value reads -1.
		if (mDataCenter.PlayerModel.Level >= 5 && PlayerPreferences.GetRateUsShownValue() == -1)
			PlayerPreferences.RateUsShown = true;

		FinishTasks();
		if (mTimer != null)
		{
			RemoveTimer();
		}

		InitInAppPurchase();
		RequestLeaderboards();
		UserEventLog.LogEvent(UserEventType.loading_evt, default(float?), EvtLoadingSender.LoadingEvent._068_game_helpers_init.ToString(), "000", "0");
		TimeTracker.Instance.Start(EvtLoadingSender.LoadingEvent._068_game_helpers_init.ToString());
		InitGameObjects(() =>
			{
				UserEventLog.LogEvent(UserEventType.loading_evt, default(float?), EvtLoadingSender.LoadingEvent._068_game_helpers_init.ToString(), "100", TimeTracker.Instance.End(EvtLoadingSender.LoadingEvent._068_game_helpers_init.ToString()).ToString());
				// When a reload is pending, startup stops here without StartSession or Done.
				if (Locator.Updater.ReloadOnNextUpdate)
				{
					return;
				}

			// The flag is cleared before reloading so the next load does not reload again.
			if (Locator.ShouldReloadAfterLoaded)
			{
				Locator.ShouldReloadAfterLoaded = false;
				Locator.Updater.ReloadApp("ShouldReloadAfterLoaded");
				return;
			}

			// The session starts before Done is raised.
			SharedLogicCommands.StartSession();

			if (Done != null)
			{
				Done();
			}

			CheckGifts();

			// Each social reward command runs only when that login is present and the player model
			// shows the reward not yet granted.
			if (SocialManager.Instance.LocalUser.AuthenticatedInGameCenter &&
				!mDataCenter.PlayerModel.HasFirstTimeGameCenterReward)
			{
				InvokeSocialConnectedRewardCommand("first_time_game_center_reward");
			}

			if (SocialManager.Instance.LocalUser.AuthenticatedInFacebook &&
				!mDataCenter.PlayerModel.HasFirstTimeFacebookReward)
			{
				InvokeSocialConnectedRewardCommand("first_time_facebook_reward");
			}
		});
	}

	/// <summary>
	/// Sends the reward action with the user name as Base64 of its UTF-8 bytes, so "Ann" becomes
	/// "QW5u"; an empty or null name sends an empty string.
	/// </summary>
	private void InvokeSocialConnectedRewardCommand(string _commandName)
	{
		//Encode player name
		string _playerName = string.Empty;
		if (!string.IsNullOrEmpty(SocialManager.Instance.LocalUser.userName))
		{
			byte[] _bytes = System.Text.Encoding.UTF8.GetBytes(SocialManager.Instance.LocalUser.userName);
			_playerName = System.Convert.ToBase64String(_bytes);
		}
		
		var _args = new Dictionary<string, object>{{"player_name", _playerName}};
		mToolManager.mActionEventDispatcher.OnAction(_commandName, _args);
	}

	/// <summary>
	/// Detaches both handlers and cancels the initializing task, so no completion work runs.
	/// </summary>
	private void SharedControllerOnInitFailed()
	{
		mSharedController.InitFailed -= SharedControllerOnInitFailed;
		mSharedController.InitCompleted -= SharedControllerOnInitCompleted;
		mTask.Cancel();
	}

	/// <summary>
	/// Instantiates a fresh copy of the named resource prefab and returns its T component;
	/// GetComponent yields null when the copy has none.
	/// </summary>
	private T GetComponenetFromResources<T>(string _name) where T: Component
	{
		GameObject _go = UnityEngine.Object.Instantiate(ResourceStorage.Instance.Get<GameObject>(_name)) as GameObject;
		return _go.GetComponent<T>();
	}

	/// <summary>
	/// Releases input listeners, nursery tracking, the review helper, DataCenter and user group;
	/// Destroy is the separate step that detaches other handlers and nulls the fields.
	/// </summary>
	public void Uninit()
	{
		InputManager.Instance.ClearListeners();
		mSharedScriptingFactory = null;
		UnregisterNurseryLifeCycleListener();
		if(mGiftsForReviewHelper != null)
		{
			mGiftsForReviewHelper.Dispose();
		}
		if (mDataCenter != null)
		{
			mDataCenter.Uninit();
		}
		if (mUserGroup != null)
		{
			mUserGroup.Uninit();
			mUserGroup = null;
		}
	}

	/// <summary>
	/// Nulling the timer makes the next ProcessTasks create a fresh one.
	/// </summary>
	private void RemoveTimer()
	{
		mTimer.OnTimeIsUp -= FakeProgressTimerHandler;
		mTimer.Stop();
		mTimer = null;
	}

	/// <summary>
	/// With a running timer, entries left in the previous batch are stopped before the new one
	/// takes over. If two of the four login tasks remain when the shared-logic batch arrives, those
	/// two stop at once and the new four proceed.
	/// </summary>
	private void ProcessTasks(AAsyncTask[] _tasks, float _time)
	{

		if (mTimer != null)
		{
			if (mProcessTasks != null)
			{
				FinishTasks();
			}
			mProcessTasks = _tasks;
			mTimer.SetTime(_time, 0);
		}
		else
		{
			mProcessTasks = _tasks;
			mTimer = Timer.Create<DummyTimer>();
			mTimer.OnTimeIsUp += FakeProgressTimerHandler;
			mTimer.SetTime(_time, 0);
		}
	}

	/// <summary>
	/// Each time the timer fires it stops only the first task still in the batch and clears its
	/// slot, so progress advances one task at a time.
	/// </summary>
	private void FakeProgressTimerHandler(Timer _source)
	{
		if (mProcessTasks != null)
		{
			for (int i = 0; i < mProcessTasks.Length; i++)
			{
				if (mProcessTasks[i] != null)
				{
					mProcessTasks[i].Stop();
					mProcessTasks[i] = null;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Detaches every handler attached during init, each guarded by a null check, so it works after
	/// a partial or failed startup. Clearing NetworkInitialized and Done drops all outside
	/// subscribers.
	/// </summary>
	public void Destroy()
	{
		if (Locator.SharedLogicLoader is SharedLogicLoader)
			(Locator.SharedLogicLoader as SharedLogicLoader).LogicLoaded -= OnLogicLoaded;

		if (SocialManager.Instance != null)
			SocialManager.Instance.UnsubscribeFromLeaderboardsLoadedEvent(Stub);

		if (mSharedController != null)
		{
			mSharedController.InitCompleted -= SharedControllerOnInitCompleted;
			mSharedController.InitFailed -= SharedControllerOnInitFailed;

			if (mCore != null)
				mSharedController.OnRoutineRequest -= mCore.OnRoutineRequest;

			if (mMapMediator != null)
				mSharedController.OnSwitchRoomCompleted -= mMapMediator.SwitchRoomCompleted;
		}

		if (mDataCenter != null && mDataCenter.WorldBoundsProxy != null)
		{
			if (mGameCamera != null)
				mGameCamera.UnRegisterWorldBoundsModel();

			if (mZeppelinMover != null)
			{
				mDataCenter.WorldBoundsProxy.WorldBoundsChanged -= mZeppelinMover.OnWorldBoundsChanged;
			}
		}

		if (mZeppelinMover != null && mZeppelinScheduler != null)
		{
			mZeppelinScheduler.StartZeppelin -= mZeppelinMover.OnZeppelinStart;
			mZeppelinMover.JourneyComplete -= mZeppelinScheduler.OnZeppelinJourneyComplete;
		}

		EventMapManager.Instance.Uninit();
		TutorialLogger.Instance.Uninit();

		mSharedController = null;

		if (mUserGroup != null)
		{
			mUserGroup.Uninit();
			mUserGroup = null;
		}

		mDataCenter = null;
		mToolManager = null;
		mMapMediator = null;
		mGameObjectsMediator = null;
		mTickController = null;
		mDropManager = null;
		mGameCamera = null;
		if (mViewInput != null)
			mViewInput.Dispose();
		mViewInput = null;
		Locator.QuestHintAction = null;
		mQuestHintAction = null;
		mSoundManager = null;
		mFXManager = null;
		mSwitchRoomController = null;
		mZeppelinScheduler = null;
		mZeppelinMover = null;
		mObjectPreviewSettings = null;
		mExecutor = null;
		mCore = null;
		mTask = null;
		mNetController = null;
		NetworkInitialized = null;
		Done = null;
		mLoginTasks = null;
		mSharedLogicInitTasks = null;
		mProcessTasks = null;
		mTimer = null;
		mDialogManager = null;
		mAuthorizer = null;
	}

	/// <summary>
	/// Stops every remaining task in the current batch and clears the slots, so a later timer tick
	/// finds none to stop.
	/// </summary>
	private void FinishTasks()
	{
		if (mProcessTasks != null)
		{
			for (int i = 0; i < mProcessTasks.Length; i++)
			{
				if (mProcessTasks[i] != null)
				{
					mProcessTasks[i].Stop();
					mProcessTasks[i] = null;
				}
			}
		}
	}
}
