/*
 * Drives application startup in Unity from a single MonoBehaviour. Start registers shared services
 * on Locator and clears caches when the build number changes. It then shows a loading dialog, runs
 * the hardware test and then the server and version check. If that check passes, StartCore creates
 * persistent helper objects, turns crash flags left in player preferences into error events, and
 * subscribes to the resource loader. From there the loader callbacks drive the rest:
 * LoaderOnInitDone creates the Initializer and starts the task queue, OnLoadDone checks free space
 * and the connection before ContinueInitializing calls Initializer.Init, and OnInitializeComplete
 * closes the loading dialog. Uninit and Destroy detach the same handlers, so a discarded Core gets
 * no callbacks from the loader, queue or initializer it subscribed to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Garsatia.Core.Log;
using Network.WebRequestBridge;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

/// <summary>
/// Expects mGuiManager to be assigned in the inspector, because Start adds the loading dialog
/// through it with no null check.
/// </summary>
public class Core : MonoBehaviour
{
    /// <summary>
    /// Created in LoaderOnInitDone; ContinueInitializing logs an error and stops while it is still
    /// null, so loader init has to finish before loader done is handled.
    /// </summary>
    private Initializer mInitializer = null;
    private ServerAndVersionChecker mServerAndVersionChecker = null;
    /// <summary>
    /// Set in Start, then closed and set to null in OnInitializeComplete; the null checks in
    /// LoaderOnInitDone and Uninit depend on that.
    /// </summary>
    private DialogLoadingMediator mLoadingDialog;
    /// <summary>
    /// Receives a sample each time the memory timer fires, which is only set up when ShowLogButton
    /// is on.
    /// </summary>
    [SerializeField] private SimpleLineChart mMemoryChart = null;
    [SerializeField] private HUDFPS mFpsMeter = null;
    [SerializeField] private GUIManager mGuiManager = null;
    private NotificationManager mNotifications;
    /// <summary>
    /// The same task instance is added to the loading queue and passed to Initializer.Init; Destroy
    /// cancels it.
    /// </summary>
    private InitializingTask mTask = null;
    /// <summary>
    /// Holds at most the three most recent loader status strings, oldest first.
    /// </summary>
    private readonly List<string> mStatuses = new List<string>();
    private GameDataLoader mGameDataLoader = null;
    private ResourceLoader mLoader = null;
    private LogSender mLogSender = null;
    private FlurryAgent mFlurry = null;
    private TaskQueue mLoadingTaskQueue = null;
    /// <summary>
    /// Kept until loading completes so it can be registered in ResourceStorage under
    /// "DialogLoading" before the reference is dropped.
    /// </summary>
    private GameObject mLoadingPrefab = null;
    private Authorizer mAuthorizer;
    private DummyTimer mRateDialogTimer;

    /// <summary>
    /// The game object's instance ID, logged in Start, StartCore and Uninit so that log lines from
    /// different Core instances can be told apart.
    /// </summary>
    private int mCoreInstanceId;
    /// <summary>
    /// Filled from preferences in Start and added to crash reports; it stays "[]" until Start runs.
    /// </summary>
    private string mRecentGUICached = "[]";
    /// <summary>
    /// The last message passed to SaveLog, added to crash reports; null until SaveLog is called.
    /// </summary>
    private string mLastLogStr;

    /// <summary>
    /// Awake runs before Start, so the app-open report is sent even when startup later stops at the
    /// server check.
    /// </summary>
    private void Awake()
    {
        EventTracker.reportAppOpen();
    }

    public void Start()
    {
        // CrashApplication only stores a flag in preferences, and Start carries on afterwards.
        if (Config.Instance.CrashWithUnhandledException)
            CrashApplication();

        WebRequestFactory.UseProxy = true;
        // Keeps the screen awake while loading; OnInitializeComplete puts the system setting back.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Reads the recent GUI list and then clears it, so the cached value covers only the
        // previous session and is what LogUncaughtException reports.
        mRecentGUICached = PlayerPreferences.GetRecentGUI();
        PlayerPreferences.ClearRecentGUI();
        Locator.Core = this;
        // The tagged object works as a marker: when it is found, the updater, device bridge and
        // dialog manager already on Locator are kept; only when it is missing are all three
        // created, and only the device bridge object is marked DontDestroyOnLoad here.
        GameObject sceneUpdaterGO = GameObject.FindGameObjectWithTag("SceneUpdater");
        if (sceneUpdaterGO == null)
        {
            sceneUpdaterGO = new GameObject("SceneUpdater");
            sceneUpdaterGO.tag = "SceneUpdater";
            Locator.Updater = sceneUpdaterGO.AddComponent<SceneUpdater>();
           
            GameObject deviceBridgeGO = new GameObject("DeviceBridge");
            Locator.DeviceBridge = deviceBridgeGO.AddComponent<DeviceBridge>();

            DontDestroyOnLoad(deviceBridgeGO);

            Locator.DialogManager = sceneUpdaterGO.AddComponent<NativeDialogManager>();
        }

        // Must come after the block above, because it calls Locator.DeviceBridge.
        ClearCacheIfNewVersion();

        // Clears the reload flag set on the updater by a restart, and the error that led to it,
        // now that a fresh Core is starting.
        Locator.Updater.mReloading = false;
        Locator.HasError = false;

        mLoadingPrefab = Resources.Load("Content/Prefabs/GUI/Loading/DialogLoading") as GameObject;
        
        mLoadingDialog = mGuiManager.AddToDialog<DialogLoadingMediator>(mLoadingPrefab);

        // Built from the dialog manager chosen above; ContinueInitializing later passes it into
        // Initializer.Init.
        mAuthorizer = new Authorizer(Locator.DialogManager);

        mCoreInstanceId = gameObject.GetInstanceID();

        D.L("Core Start:    " + mCoreInstanceId);
        D.L("Build version: " + Config.Instance.BuildNumber);
        D.L("BuildType:     " + Config.Instance.BuildTypeId);
        D.L("Commit hash:   " + Config.Instance.CommitHash);
        D.L("DeviceName=" + SystemInfo.deviceName + ", DeviceModel=" + SystemInfo.deviceModel);
        D.L(GUIManager.ResolutionInfoMesaage);
        HardwareManager.Instance.SetManager(Locator.DialogManager);

        // The memory chart is only used together with the log button; otherwise it is disabled and
        // no sampling timer is created.
        if (Config.Instance.ShowLogButton == false)
        {
            if (mMemoryChart != null) 
                mMemoryChart.enabled = false;
        }
        else
        {
            // MemoryCheckTimeUpHandler adds a sample to the chart when this timer fires after 3.0
            // seconds.
            var memoryCheckTimer = Timer.Create<DummyTimer>();
            memoryCheckTimer.OnTimeIsUp += MemoryCheckTimeUpHandler;
            memoryCheckTimer.SetTime(3.0f, 0);
        }

        // The server check starts only inside the hardware test callback. A good result leads to
        // StartCore, and an error is passed to the updater's reload handler.
        HardwareManager.Instance.RunFullTest(() =>
        {
            mServerAndVersionChecker = new ServerAndVersionChecker(Locator.DialogManager);
            mServerAndVersionChecker.OnError += ServerProdErrorHandler;
            mServerAndVersionChecker.ServerStateChecked += ServerProdCheckedHandler;
            mServerAndVersionChecker.Check();
        });
        
        // Runs right away, without waiting for the hardware test callback above.
        EventObserver.Initialize();
    }

    private void CrashApplication()
    {
        PlayerPreferences.CrashWithUnhandledExceptionFlag = 1;
    }

    private void ServerProdErrorHandler(string message)
    {
        // Hands the checker's error message straight to the updater's reload handling.
        Locator.Updater.GameDataLoaderOnReload(message);
    }

    private void ServerProdCheckedHandler(bool everythingIsFine)
    {
        // When the result is false nothing further happens here, so StartCore is not reached from
        // this handler.
        if (everythingIsFine)
            StartCore();
    }

    /// <summary>
    /// Compares the stored "prevVersion" string with BuildNumber. For example, stored "100" and
    /// build "101", or no stored key at all, clears the device cache, stores "101" and clears
    /// bundle caches. A matching value returns at once.
    /// </summary>
    private void ClearCacheIfNewVersion()
    {
        bool keyFound = PlayerPrefs.HasKey("prevVersion");
        bool prevVersionUnknown = !keyFound || Config.Instance.BuildNumber != PlayerPrefs.GetString("prevVersion");
        if (!prevVersionUnknown) return;
        Locator.DeviceBridge.ClearDeviceCache();
        // The new version is saved before the bundle caches are cleared, so a failure in the try
        // block below does not trigger clearing again on the next launch.
        PlayerPreferences.SetPreference("prevVersion", Config.Instance.BuildNumber);
        PlayerPrefs.Save();

        //Clear cached bundles for Android and iOS
        try
        {
            CacheProvider cacheProvider = new CacheProvider();
            cacheProvider.ClearCache();
            Caching.CleanCache();
        }
        catch (Exception e)
        {
            // A failure while clearing is only logged; startup continues.
            D.Log("Can't clear cache: " + e.Message);
        }
    }

    /// <summary>
    /// Reached only after the server and version check reports success. It prepares logging and
    /// helper objects, then subscribes to the loader, which drives the next steps.
    /// </summary>
    private void StartCore()
    {
        D.Log("Core StartCore " + mCoreInstanceId);
        DevelopmentLogger.Instance.Log("Core.StartCore");

        GameObject audiolistenerGO = GameObject.Find("AudioListener");
        // An audio listener object is created only when none named "AudioListener" exists.
        if (audiolistenerGO == null)
        {
            audiolistenerGO = new GameObject("AudioListener");
            audiolistenerGO.AddComponent<AudioListener>();
            audiolistenerGO.AddComponent<PersistentObject>();
        }

        mFlurry = FlurryAgent.Instance;
        mFlurry.onStartSession();

        // Registers the event senders before any UserEventLog events below are logged in this
        // method.
        CreateLogSender();

        //global application sid fot TrackApp timeline
        TrackAppSender.VerticaSID = Guid.NewGuid().ToString().Replace("-", string.Empty);

        // Copies last session's paused-before-exit flag into the cached value that HasCrashInfo
        // reads, then resets the live flag to false for this session.
        PlayerPreferences.ApplicationPausedBeforeExitCached = PlayerPreferences.ApplicationPausedBeforeExit;
        PlayerPreferences.ApplicationPausedBeforeExit = false;

        TryLogCrashReport();
        
        UserEventLog.SetStartupTime(DateTime.Now);
        UserEventLog.LogEvent(UserEventType.start_game, null, "false");
        UserEventLog.LogEvent(UserEventType.app_load_start);
        // Logs the loading-begin step with progress "000" and time "0", and starts a timer under
        // the same key; OnInitializeComplete ends it to report the total loading time.
        UserEventLog.LogEvent(UserEventType.loading_evt, null, EvtLoadingSender.LoadingEvent._010_loading_begin.ToString(), "000", "0");
        TimeTracker.Instance.Start(EvtLoadingSender.LoadingEvent._010_loading_begin.ToString());

        CreateLoader();
        // CreateNotifications also creates the resource-usage utility object, which is why it runs
        // before the Instance check below.
        CreateNotifications();
        CreatePurchaseObject();
        if (AndroidResourcesUsageUtility.Instance != null)
        {
            // Divides the byte count by 1024*1024 to get megabytes. For example, 104,857,600 bytes
            // gives 100, which is at or below 150, so a low_mem event carries 100.
            float availableMemory = AndroidResourcesUsageUtility.Instance.GetAvailableMemory() / (1024 * 1024);
            if (availableMemory <= 150 /*MB*/)
                UserEventLog.LogEvent(UserEventType.custom_evt, availableMemory,"low_mem");

            bool storageAvailable = AndroidResourcesUsageUtility.Instance.IsStorageAvailable();
            if (!storageAvailable)
                UserEventLog.LogEvent(UserEventType.custom_evt, null, "storage_unavailable");

            float freeSpace = AndroidResourcesUsageUtility.Instance.GetFreeStorageSpace() / (1024 * 1024);
            UserEventLog.LogEvent(UserEventType.custom_evt, freeSpace, "free_storage_space");
        }

        // With a limit of 1000, all queued loading tasks can in practice run at the same time.
        mLoadingTaskQueue = new TaskQueue(simultaneouslyRunningTasks: 1000);
        mTask = new InitializingTask();

        // The loader may be a reused one found by CreateLoader, so its init-done callbacks are
        // reset before this Core subscribes.
        mLoader.ResetOnInitDoneCallbacks();

        // OnDone leads to OnLoadDone, OnFailed to OnLoadFailed and InitDone to LoaderOnInitDone;
        // both the InitDone and OnDone paths are needed before ContinueInitializing can run.
        mLoader.OnDone += OnLoadDone;
        mLoader.OnFailed += OnLoadFailed;
        mLoader.InitDone += LoaderOnInitDone;
        mLoader.SetTaskQueue(mLoadingTaskQueue);
    }

    public void SaveLog(string message)
    {
        // Only the latest message is kept; each call overwrites the previous one.
        mLastLogStr = message;
    }

    public bool HasCrashInfo()
    {
        // True when any of the three platform uncaught-exception flags is set. The missing-pause
        // value is computed but then set to false, so only these flags decide the result.
        bool hasFlashback = PlayerPreferences.UncaughtExceptionUnityFlag || 
               PlayerPreferences.UncaughtExceptionAndroidFlag || 
               PlayerPreferences.UncaughtExceptionIosFlag;
        
        bool hasFames = !PlayerPreferences.ApplicationPausedBeforeExitCached;
        
        hasFames = false; 
       return hasFlashback || hasFames;
    }

    /// <summary>
    /// Works as a two-launch handshake. The first launch that sees crash flags only sets
    /// ReadyToSendUncaughtException. A later launch that still sees a flag, since flags are cleared
    /// only by the Check methods, sends the reports, clears flags and resets the handshake. For
    /// example, launch A with the Unity flag set sends no event; launch B sends the Unity report.
    /// </summary>
    public void TryLogCrashReport()
    {
        if (HasCrashInfo())
        {
            if (PlayerPreferences.ReadyToSendUncaughtException)
            {
                D.Log("PlayerPreferences.ReadyToSendUncaughtException: true");
                bool exceptionFound = CheckForUnhandledExceptions();
                // A PossibleMemoryCrash error is also logged whenever a memory warning was
                // recorded, even if an exception report was sent.
                if (PlayerPreferences.ReceivedMemoryWarning || !(exceptionFound))
                {
                    D.Log("Sending Possible crash by memory event");
                    UserEventLog.LogEvent(UserEventType.error, null, "PossibleMemoryCrash");
                }

                PlayerPreferences.ReceivedMemoryWarning = false;
                PlayerPreferences.ReadyToSendUncaughtException = false;
                PlayerPreferences.ApplicationPausedBeforeExit = true;
                PlayerPreferences.ApplicationPausedBeforeExitCached = true;
                PlayerPreferences.ReadyToSendUncaughtException = false;
            }
            else
            {
                D.Log("PlayerPreferences.ReadyToSendUncaughtException: false");
                PlayerPreferences.ReadyToSendUncaughtException = true;
            }
        }
    }

    public bool CheckForUnhandledExceptions()
    {
        // The || short-circuits: if the Unity check returns true, the iOS and Android checks do
        // not run in this call, and their flags and texts stay stored.
        return CheckUnityUncaughtException() || CheckIosUncaughtException() || CheckAndroidUncaughtException();
    }

    /// <summary>
    /// If the flag is set, logs the stored reason and trace. It then clears the flag and both texts
    /// either way and returns the flag's earlier value. The iOS and Android versions below follow
    /// the same pattern.
    /// </summary>
    private bool CheckUnityUncaughtException()
    {
        bool unityUncaughtException = PlayerPreferences.UncaughtExceptionUnityFlag;
        if (unityUncaughtException)
        {
            string reason = PlayerPreferences.UncaughtExceptionUnityReason;
            string trace = PlayerPreferences.UncaughtExceptionUnityTrace;
            LogUncaughtException("Unity Uncaught Exception", reason, trace);
        }
        PlayerPreferences.UncaughtExceptionUnityFlag = false;
        PlayerPreferences.UncaughtExceptionUnityReason = string.Empty;
        PlayerPreferences.UncaughtExceptionUnityTrace = string.Empty;
        return unityUncaughtException;
    }

    private bool CheckIosUncaughtException()
    {
        bool iosUncaughtException = PlayerPreferences.UncaughtExceptionIosFlag;
        if (iosUncaughtException)
        {
            string reason = PlayerPreferences.UncaughtExceptionIosReason;
            string trace = PlayerPreferences.UncaughtExceptionIosTrace;
            LogUncaughtException("iOS Uncaught Exception", reason, trace);
        }
        PlayerPreferences.UncaughtExceptionIosFlag = false;
        PlayerPreferences.UncaughtExceptionIosReason = string.Empty;
        PlayerPreferences.UncaughtExceptionIosTrace = string.Empty;
        return iosUncaughtException;
    }

    private bool CheckAndroidUncaughtException()
    {
        bool androidUncaughtException = PlayerPreferences.UncaughtExceptionAndroidFlag;
        if (androidUncaughtException)
        {
            string reason = PlayerPreferences.UncaughtExceptionAndroidReason;
            string trace = PlayerPreferences.UncaughtExceptionAndroidTrace;
            LogUncaughtException("Android Uncaught Exception", reason, trace);
        }
        PlayerPreferences.UncaughtExceptionAndroidFlag = false;
        PlayerPreferences.UncaughtExceptionAndroidReason = string.Empty;
        PlayerPreferences.UncaughtExceptionAndroidTrace = string.Empty;
        return androidUncaughtException;
    }
    
    /// <summary>
    /// Sends one error event with three strings: the label, the reason and trace (a null or empty
    /// one shows as "empty"), and the cached recent GUI list plus the last saved log message.
    /// </summary>
    private void LogUncaughtException(string exceptionText, string reason, string trace)
    {
        D.Log(String.Format("Sending {0} crash event", exceptionText));
        string reasonStr = string.IsNullOrEmpty(reason) ? "empty" : reason;
        string traceStr = string.IsNullOrEmpty(trace) ? "empty" : trace;
        string[] logParams = new string[3] { exceptionText, String.Format("Reason : \n{0}\nTrace : \n{1}", reasonStr, traceStr), "Last activity : "+mRecentGUICached+"\nLast logs :\n"+mLastLogStr};
        UserEventLog.LogEvent(UserEventType.error, null, logParams);
    }

    public static double GetUsedMemory()
    {
        // Returns the heap allocated size reported by the resource-usage utility, or 0 when no
        // utility instance exists.
        if (AndroidResourcesUsageUtility.Instance != null)
        {
            var heapAllocatedSize = AndroidResourcesUsageUtility.Instance.GetHeapAllocatedSize();
            return heapAllocatedSize;
        }
        
        return 0;
    }
    
    public static float GetUsedMemoryMb()
    {
        // Converts bytes to megabytes; for example, 52,428,800 bytes gives 50.0.
        return (float) (GetUsedMemory()/1024/1024);
    }

    private void MemoryCheckTimeUpHandler(Timer timer)
    {
            // Adds one sample to the chart each time the timer raises OnTimeIsUp.
            mMemoryChart.AddValue(GetUsedMemoryMb());
    }

    private void LoaderOnInitDone(TaskQueue taskQueue)
    {
        // Unsubscribes at once, so only the first InitDone from the loader is handled.
        mLoader.InitDone -= LoaderOnInitDone;

        Locale.Instance.Init();

        if (mLoadingDialog != null)
        {
            mLoadingDialog.SetProgressProvider(taskQueue);
        }

        mInitializer = new Initializer(this);
        D.Log("Initializer created");

        // There are two completion paths. With no SharedLogicLoader, completion is the queue
        // finishing, with mTask queued and its cancel detaching that handler. Otherwise the
        // Initializer's Done event signals completion. Both lead to OnInitializeComplete.
        if (Locator.SharedLogicLoader == null)
        {
            mInitializer.SetTaskQueue(taskQueue);
            mTask.OnCancel += task =>
            {
                taskQueue.QueueComlete -= OnInitializeComplete;
            };

            taskQueue.QueueComlete += OnInitializeComplete;
            taskQueue.AddTask(mTask);
        }
        else
        {
            mInitializer.Done += OnInitializeComplete;
        }
      
        // The queue is started on both paths, only after the completion handler has been attached.
        taskQueue.Start();
    }

    private void OnInitializeComplete()
    {
        D.Log("OnInitializeComplete");

        EventTracker.SendActivatedEvent();
        GrowMobileSDK.reportAction("Launch", String.Empty);

        // Reports the loading-done step with progress "100" and the time elapsed since the
        // loading-begin timer was started in StartCore.
        UserEventLog.LogEvent(UserEventType.loading_evt, null, EvtLoadingSender.LoadingEvent._070_loading_done.ToString(), "100", TimeTracker.Instance.End(EvtLoadingSender.LoadingEvent._010_loading_begin.ToString()).ToString());
        UserEventLog.LogEvent(UserEventType.start_game, null, "true");
        UserEventLog.LogEvent(UserEventType.app_load_end);
        UserEventLog.LogEvent(UserEventType.pgr);

        // Detaches from both possible completion sources, whichever path was used; removing a
        // handler that is not attached has no effect.
        mInitializer.Done -= OnInitializeComplete;
        mLoadingTaskQueue.QueueComlete -= OnInitializeComplete;
        
        // Registers the loading prefab so later code can open "DialogLoading" through the GUI map,
        // before the local references are cleared below.
        ResourceStorage.Instance.AddResources("DialogLoading", mLoadingPrefab);
        GUIManager.I.AddToMap<DialogLoadingMediator>("DialogLoading");

        GUIManager.I.Dialog.CloseDialog(mLoadingDialog);
        mLoadingDialog = null;
        mLoadingPrefab = null;
        Locator.InCombat = false;

        DevelopmentLogger.Instance.Log("Initializing complete. Loading screen closed");

        mInitializer.OnLoadingComplete();

        // The rate-us dialog is shown 2.0 seconds later only when the player model allows it and
        // preferences agree.
        if (mInitializer.mDataCenter.PlayerModel.GiftForReview.CanShowRateUsDialog && PlayerPreferences.ShouldShowLateRateUsDialog())
        {
            mRateDialogTimer = Timer.Create<DummyTimer>();
            mRateDialogTimer.SetTime(2.0f, 0);
            mRateDialogTimer.OnTimeIsUp += ShowRateDialog;
        }
    
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    private void ShowRateDialog(Timer timer)
    {
        // Unsubscribes so the dialog is requested only once for this timer.
        timer.OnTimeIsUp -= ShowRateDialog;
        if (Locator.DialogManager != null) Locator.DialogManager.ActionListener.ShowRateUsDialog();
    }

    private void CreateLogSender()
    {
        // When an existing LogSender is found, none of the setup below runs, so the senders are
        // registered only by the Core that creates it.
        mLogSender = FindObjectOfType(typeof(LogSender)) as LogSender;
			
        if (mLogSender == null)
        {

            GameObject logsenderGO = new GameObject("LogSender");
            logsenderGO.AddComponent<PersistentObject>();
            mLogSender = logsenderGO.AddComponent<LogSender>();
            
            D.Log("Vdertica enabled status : " + Config.Instance.EnableVertica);

            //enable/disable logger
            if (Config.Instance.EnableVertica)
            {
                // When this config flag is off, the LogSender object still exists, but no senders
                // are registered here.
                UserEventRequest.LogSender = mLogSender;
                // The same PerformanceStatSender instance is stored on the updater and registered
                // as a sender below.
                Locator.Updater.PerformanceStatSender = new PerformanceStatSender();
			
                UserEventLog.AddUserLogSender(new EvtVerticaSender());
                UserEventLog.AddUserLogSender(new TrackAppSender());
                UserEventLog.AddUserLogSender(new ErrorLogSender());
                UserEventLog.AddUserLogSender(Locator.Updater.PerformanceStatSender);
                UserEventLog.AddUserLogSender(new MtuVerticaSender());                              
                UserEventLog.AddUserLogSender(new PageRequestLogSender());                
                UserEventLog.AddUserLogSender(new CpuLogSender());                
                UserEventLog.AddUserLogSender(new ApaVerticaSender());
                UserEventLog.AddUserLogSender(new EvtLoadingSender());
                UserEventLog.AddUserLogSender(new InsVerticaSender());
                UserEventLog.AddUserLogSender(new InrVerticaSender());
                UserEventLog.AddUserLogSender(new PstVerticaSender());
                UserEventLog.AddUserLogSender(new PsrVerticaSender());
            }

        }

    }

    private void CreateLoader()
    {
        // A loader found in the scene is re-initialized and reused; a newly created one gets no
        // Init call here.
        mLoader = FindObjectOfType(typeof(ResourceLoader)) as ResourceLoader;

        if (mLoader != null)
        {
            mLoader.Init();
            return;
        }

        GameObject resourceLoaderGO = new GameObject("ResourceLoader");
		
        resourceLoaderGO.AddComponent<PersistentObject>();
        mLoader = resourceLoaderGO.AddComponent<ResourceLoader>();
    }

    private void CreatePurchaseObject()
    {
        // An InAppPurchaseAndroid component is added only when no InAppPurchase object exists yet.
        InAppPurchase inAppPurchase = (FindObjectOfType(typeof(InAppPurchase)) as InAppPurchase);
        if (inAppPurchase != null)
        {
            return;
        }

        GameObject inAppPurchaseGo = new GameObject("InAppPurchase");
        inAppPurchaseGo.AddComponent<InAppPurchaseAndroid>();
        inAppPurchaseGo.AddComponent<PersistentObject>();
    }

    private void CreateNotifications()
    {
        // Each of the four components below is created, with a PersistentObject, only when none is
        // found; only the resource-usage utility gets an explicit Init call after creation.
        mNotifications = FindObjectOfType(typeof(NotificationManager)) as NotificationManager;
        if (mNotifications == null)
        {

            GameObject notificationsGo = new GameObject("NotificationManager");
            notificationsGo.AddComponent<PersistentObject>();
            mNotifications = notificationsGo.AddComponent<NotificationManager>();
        }
        AndroidAlarmNotificationService alarmObject =
            (FindObjectOfType(typeof(AndroidAlarmNotificationService)) as AndroidAlarmNotificationService);
        if (alarmObject == null)
        {
            GameObject alarmObjectGo = new GameObject("AndroidAlarmNotification");
            alarmObjectGo.AddComponent<PersistentObject>();
            alarmObjectGo.AddComponent<AndroidAlarmNotificationService>();
        }
        AndroidResourcesUsageUtility androidResourcesUsageUtility =
            (FindObjectOfType(typeof(AndroidResourcesUsageUtility)) as AndroidResourcesUsageUtility);
        if (androidResourcesUsageUtility == null)
        {
            GameObject androidResourcesUsageUtilityGo = new GameObject("AndroidResourcesUsageUtility");
            androidResourcesUsageUtilityGo.AddComponent<PersistentObject>();
            AndroidResourcesUsageUtility script =androidResourcesUsageUtilityGo.AddComponent<AndroidResourcesUsageUtility>();
            script.Init();
        }
        AndroidRemoteNotificationService remoteObject =
            (FindObjectOfType(typeof(AndroidRemoteNotificationService)) as AndroidRemoteNotificationService);
        if (remoteObject == null)
        {
            GameObject remoteObjectGo = new GameObject("AndroidRemoteNotificationService");
            remoteObjectGo.AddComponent<PersistentObject>();
            remoteObjectGo.AddComponent<AndroidRemoteNotificationService>();
        }
    }

    private void OnLoadDone(ResourceLoader resourceLoader)
    {
        D.Log("ResourceLoader done loading");
        DevelopmentLogger.Instance.Log("ResourceLoader done loading");
        // Unsubscribes so a repeated OnDone does not run this chain again.
        resourceLoader.OnDone -= OnLoadDone;

        if (mNotifications != null)
            mNotifications.Init();

        // Unless the "unsufficient_space" halt is disabled, startup stops when free storage is at
        // or below 10 MB. For example, 8 MB logs low_free_space and shows a dialog filled with 10
        // and 8. Pressing OK calls the updater's error handler, and nothing further runs.
        if (!Config.Instance.IsHaltDisabled("unsufficient_space"))
        {
            float freeSpace = AndroidResourcesUsageUtility.Instance.GetFreeStorageSpace() / (1024 * 1024);
            if (freeSpace <= 10 /*MB*/)
            {
                UserEventLog.LogEvent(UserEventType.custom_evt, freeSpace, "low_free_space");
                Locator.DialogManager.ActionListener.ShowOkDialog(
                    Locale.Instance.GetString("unsufficient_space_title"),
                    string.Format(Locale.Instance.GetString("unsufficient_space_message"), 10, freeSpace), "OK",
                    _result =>
                    {
                        Locator.Updater.ErrorDialogOkPressedHandler();
                    });
                return;
            }
        }

        // Initialization continues only from the connection-check callback; LoadPricepoints just
        // forwards to ContinueInitializing.
        HardwareManager.Instance.CheckInternetConnection(LoadPricepoints);
    }

    private void LoadPricepoints()
    {
        ContinueInitializing();
    }

    private void LoadCurrency()
    {
        // Forwards to ContinueInitializing, the same as LoadPricepoints.
        ContinueInitializing();
    }

    private void ContinueInitializing()
    {
        D.Log("Initializer.ContinueInitializing()");

        // Ends the bundle-loading timer, which is not started in this class, and starts the
        // initializing timer with progress "000".
        UserEventLog.LogEvent(UserEventType.loading_evt, null, EvtLoadingSender.LoadingEvent._050_load_bundles.ToString(),
                              "100", TimeTracker.Instance.End(EvtLoadingSender.LoadingEvent._050_load_bundles.ToString()).ToString());
        UserEventLog.LogEvent(UserEventType.loading_evt, null, EvtLoadingSender.LoadingEvent._060_initializing.ToString(),
                              "000", "0");
        TimeTracker.Instance.Start(EvtLoadingSender.LoadingEvent._060_initializing.ToString());

        HardwareInfo.SetToken(Locator.Container);

        // Covers the case where the loader finishes before LoaderOnInitDone has created the
        // initializer; the chain stops here.
        if (mInitializer == null)
        {
            D.LogError("No mInitializer in Core.ContinueInitializing");
            return;
        }
        // Handlers are attached before Init, so events raised during Init are still received.
        mInitializer.NetworkInitialized += OnNetworkInitialized;
        mInitializer.Done += InitializerOnDone;

        // The cast throws InvalidCastException if the dialog manager is not a NativeDialogManager;
        // Start creates one when it builds the Locator services.
        mInitializer.Init(mTask, (NativeDialogManager)Locator.DialogManager, mAuthorizer);
    }

    private void InitializerOnDone()
    {
        // From now on, recursive action errors from the shared controller show the shared-logic
        // error dialog.
        mInitializer.mSharedController.OnRecursiveActionCallError += OnRecursiveActionErrorShowErrorDialog;

        ScreenManagerInitDone();

        //NOTIFICATION TYPE READ AND SEND TO VERTICA
        Debug.Log("Try reading launch push notification type");

        PushNotificationInfo pushNotificationInfo = PushNotificationHandler.GetLaunchPushNotificationInfo();
        PushNotificationToVertica.SendToVertica(pushNotificationInfo);
    }

    private void OnRecursiveActionErrorShowErrorDialog()
    {
        Locator.Updater.ShowErrorDialog("error_something_wrong", null, ServerError.SHARED_LOGIC_ERROR,
            Locator.Updater.ErrorDialogOkPressedHandler);
    }

    /// <summary>
    /// Lets code that is not a MonoBehaviour run coroutines on Core; they stop when this component
    /// is destroyed.
    /// </summary>
    public void OnRoutineRequest(IEnumerator enumerator)
    {
        StartCoroutine(enumerator);
    }

    private void ScreenManagerInitDone()
    {
        // Starts the tick scheduler and the tutorial, then frees assets no longer referenced after
        // loading.
        mInitializer.mTickController.StartScheduler();
        mInitializer.mDataCenter.TutorialModel.StartOrContinue();

        Resources.UnloadUnusedAssets();
    }

    private void OnLoadFailed(ResourceLoader resourceLoader)
    {
        // Detaches the done and init-done handlers so a later signal from this loader does not
        // continue startup after a failure.
        resourceLoader.OnDone -= OnLoadDone;
        resourceLoader.InitDone -= LoaderOnInitDone;
	
		
        D.Log("OnLoadFailed");
        Locator.Updater.ShowErrorDialog("internetConnectionLostMessage", null, ServerError.BUNDLE_DOWNLOAD_FAILED, Locator.Updater.ErrorDialogOkPressedHandler);
    }

    private void OnNetworkInitialized(GameDataLoader gameDataLoader)
    {
        // Handles only the first notification and keeps the loader so Uninit can detach from it.
        mInitializer.NetworkInitialized -= OnNetworkInitialized;
        mGameDataLoader = gameDataLoader;
    }

    public void Uninit()
    {
        // Releases subsystems and detaches handlers but keeps most fields set; Destroy also
        // cancels mTask and clears the references.
        D.Log("Core Uninit " + mCoreInstanceId);

        if (mLoadingDialog != null)
        {
            mLoadingDialog.UninitHints();
        }

        if (mServerAndVersionChecker != null)
        {
            mServerAndVersionChecker.Uninit();
        }
        mServerAndVersionChecker = null;
  
        if (mAuthorizer != null)
        {
            mAuthorizer.Uninit();
        }

        if (mLoader != null)
        {
            mLoader.Uninit();
            mLoader.OnDone -= OnLoadDone;
            mLoader.OnFailed -= OnLoadFailed;
            mLoader.InitDone -= LoaderOnInitDone;
        }

        if (mGameDataLoader != null)
        {
            mGameDataLoader.StatusChanged -= GameDataLoaderOnStatusChanged;
            mGameDataLoader.OnReload -= Locator.Updater.GameDataLoaderOnReload;
        }

        if (mInitializer != null)
        {
            mInitializer.Done -= OnInitializeComplete;
            
            if (mInitializer.mDataCenter != null && mInitializer.mDataCenter.TutorialModel != null)
            {
                mInitializer.mDataCenter.TutorialModel.Uninit();
            }

            mInitializer.Uninit();
        }

        if (mLoadingTaskQueue != null)
        {
            mLoadingTaskQueue.QueueComlete -= OnInitializeComplete;
        }
    }

    private void GameDataLoaderOnStatusChanged(string status)
    {
        // Keeps a sliding window of three entries: after a, b and c, adding d leaves b, c and d.
        // The text below is built newest first.
        mStatuses.Add(status);
        if (mStatuses.Count > 3)
        {
            mStatuses.RemoveAt(0);
        }

        string statusText = string.Empty;
        for (int i = mStatuses.Count - 1; i >= 0; i--)
        {
            statusText += mStatuses[i] + System.Environment.NewLine;
        }
    }

    public void Destroy()
    {
        // Detaches every handler this Core attached, cancels the task, drops references and
        // destroys the initializer.
        D.Log("Core.Destroy()");

        if (mInitializer != null)
        {
            mInitializer.Done -= OnInitializeComplete;
            mInitializer.Done -= InitializerOnDone;
            mInitializer.NetworkInitialized -= OnNetworkInitialized;

            if (mInitializer.mSharedController != null)
            {
                mInitializer.mSharedController.OnRecursiveActionCallError -= OnRecursiveActionErrorShowErrorDialog;
            }

            mInitializer.Uninit();
        }

        if (mLoadingTaskQueue != null)
        {
            mLoadingTaskQueue.QueueComlete -= OnInitializeComplete;
        }

        if (mTask != null)
        {
            // Cancelling raises the task's OnCancel, which removes the queue completion handler
            // attached in LoaderOnInitDone.
            mTask.Cancel();
        }

        if (mLoader != null)
        {
            mLoader.OnDone -= OnLoadDone;
            mLoader.OnFailed -= OnLoadFailed;
            mLoader.InitDone -= LoaderOnInitDone;
        }

        mTask = null;
        mLogSender = null;
        mGameDataLoader = null;
        mLoader = null;
        mNotifications = null;
        mFlurry = null;
        mLoadingTaskQueue = null;
        mLoadingDialog = null;
        mGuiManager = null;
        mLoadingPrefab = null;

        if (mInitializer != null)
        {
            // Runs after the Uninit call above, so the initializer is uninitialized before it is
            // destroyed.
            mInitializer.Destroy();
        }
        mInitializer = null;
    }
}
