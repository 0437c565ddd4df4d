/*
 * Runs named game commands through a shared scripting context and keeps that context's environment
 * in step with server data. OnAction fills in the time, command id and archipelago parameters,
 * executes the command, commits or rolls back the environment, and uploads the result through
 * IGameDataLoader. Delayed commands are only tried at that point, and SharedCommandAccepted later
 * executes and commits a GameAction it is handed. Init and the room-switch methods start
 * ServerLoaderTask loads whose data HandleResponse feeds into the context, and failed loads are
 * retried on a timer. CreateContextAndEnv must have run before any command, query or response
 * handling, because those paths read _context and _environment.
 */
using Assets.Scripts.Core;
using Common.Models;
using CoreShared;
using Garsatia.Core.Config;
using Guilds.Models;
using Guilds.Models.Services;
using Newtonsoft.Json;
using Scripts.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Tools;
using UnityEngine;
using Utils;

public partial class SharedController : ServiceBase, ISharedController
{
  /// <summary>
  /// Counts past five reruns are checked in SharedCommandConfilicted against a literal 5, not
  /// through this constant.
  /// </summary>
  private const int _maxConflicts = 5;
  /// <summary>
  /// Name of the command now executing, or null when idle. OnAction uses it to refuse a command
  /// started from inside another, and Executing reads it.
  /// </summary>
  private string _currentAction;
  /// <summary>
  /// Target of the last switch-room request, kept so the parameterless SwitchRoom overload can
  /// retry it after a failure.
  /// </summary>
  private UserId _goToHybrid;
  /// <summary>
  /// Pending init or init-switch-room load. While it is set, Init throws, and InitCompleteHandler
  /// only accepts completion from this exact task.
  /// </summary>
  private ServerLoaderTask _initTask;
  /// <summary>
  /// Consecutive load failures. The init and room-switch paths share it, and completion handlers
  /// reset it to zero.
  /// </summary>
  private int _errorCount;
  private ISharedContext _context;
  private ISharedEnvironment _environment;
  /// <summary>
  /// Successful reruns in SharedCommandConfilicted since the last reset. NotifyConflict and
  /// SharedCommandAccepted set it back to 0.
  /// </summary>
  private int _conflictCount;
  /// <summary>
  /// Commands queued by OnActionAfterBatch, replayed in order once the loader reports a successful
  /// send.
  /// </summary>
  private readonly List<SharedController.CommandArgs> _batchDelayedCommands = new List<SharedController.CommandArgs>();
  /// <summary>
  /// Retry delay keyed by the failure count just reached, passed to
  /// CoroutineDispatcher.InvokeMethod. A first failure waits 1, a second waits 2. A third failure
  /// stops retrying before any lookup, so key 3 is not read by the code shown.
  /// </summary>
  private readonly Dictionary<int, float> _errorTimes = new Dictionary<int, float>()
  {
    {
      1,
      1f
    },
    {
      2,
      2f
    },
    {
      3,
      4f
    }
  };

  /// <summary>
  /// Registers this instance on Locator. The context and environment are fetched at once only if an
  /// ISharedLogicLoader is already registered; otherwise CreateContextAndEnv has to be called
  /// later.
  /// </summary>
  public override void OnContainerSet()
  {
    base.OnContainerSet();
    DebugLogs.D.Log((object) "Loading", "Context created");
    Locator.SharedController = this;
    if (this.Container.IsRegistred<ISharedLogicLoader>())
      this.CreateContextAndEnv();
  }

  public bool IsOptionsInitialized => this.Options != null;

  private OptionsModel Options => this.Use<IDataCenter>().OptionsModel;

  /// <summary>
  /// Reads 0 until the options model exists, so callers get a number before data is loaded.
  /// </summary>
  public double LastCommandTime => this.Options == null ? 0.0 : this.Options.LastCommandTime;

  public event Action OnSwitchRoomCompleted;

  /// <summary>
  /// Puts the controller back to its pre-init state. Stopping coroutines for this object cancels
  /// any retry scheduled by OnError or OnSwitchRoomError. Clearing the init task detaches its
  /// handlers so a late completion cannot reach this instance. The loaders are reset in the
  /// container last.
  /// </summary>
  public void Reset()
  {
    this.IsInitialized = false;
    this.OnSwitchRoomCompleted = null;
    this.OnRecursiveActionCallError = null;
    this.Use<CoroutineDispatcher>().StopForObject(this);
    this.ClearInitTask();
    this.Container.Reset<IGameDataLoader>();
    this.Container.Reset<ISharedLogicLoader>();
  }

  /// <summary>
  /// Detaches both cancel handlers Init or InitSwitchRoom may have added, so a stale task cannot
  /// call back.
  /// </summary>
  private void ClearInitTask()
  {
    if (this._initTask != null)
    {
      this._initTask.CompleteHandler = null;
      this._initTask.OnCancel -= new Action<ATask>(this.OnError);
      this._initTask.OnCancel -= new Action<ATask>(this.OnInitSwitchRoomError);
    }
    this._initTask = null;
  }

  public event Action InitCompleted;

  public event Action InitFailed;

  public event Action<string, Dictionary<string, object>> OnEventProcessingComplete;

  public bool Executing => this._currentAction != null;

  public bool IsInitialized { get; private set; }

  /// <summary>
  /// Queues a command to run only after the loader's pending actions have been sent.
  /// </summary>
  public void OnActionAfterBatch(string name, Dictionary<string, object> _params)
  {
    SharedController.CommandArgs commandArgs = new SharedController.CommandArgs()
    {
      Name = name,
      Parameters = _params
    };
    this._batchDelayedCommands.Add(commandArgs);
    IGameDataLoader gameDataLoader = this.Use<IGameDataLoader>();
    // Unsubscribing first keeps exactly one subscription, however many commands are queued.
    gameDataLoader.OnSendActionsCompleted -= new Action<bool>(this.SendActionsCompleted);
    gameDataLoader.OnSendActionsCompleted += new Action<bool>(this.SendActionsCompleted);
    // A non-null result means a save is under way and the completion event will replay the queue.
    // Otherwise SendActionsCompleted gets false, which returns at once and leaves the queue in
    // place.
    if (gameDataLoader.SaveGameDataImmidiately(false) != null)
      return;
    this.SendActionsCompleted(false);
  }

  /// <summary>
  /// The guards run in order. A room switch in progress drops the command and returns false. A
  /// command already running raises OnRecursiveActionCallError and then throws. An invalid clock
  /// triggers a game data reload and returns false. Only after these does the command execute.
  /// OnEventProcessingComplete fires whether the command succeeded or failed, and the return value
  /// is true only for an ok error code.
  /// </summary>
  public bool OnAction(string name, Dictionary<string, object> @params, bool isServerCommand = false)
  {
    if (this.CheckSwitchRoomInProgress())
    {
      DebugLogs.D.Log((object) "Common", string.Format("event {0} skipped due to room switching in progress", name));
      return false;
    }
    if (this._currentAction != null)
    {
      if (this.OnRecursiveActionCallError != null)
        this.OnRecursiveActionCallError();
      throw new Exception(string.Format("Action \"{0}\" called by Action \"{1}\"", name, this._currentAction));
    }
    if (this.CheckIsValidTime())
    {
      SharedController.RunGameDataReload();
      return false;
    }
    ErrorCode errorCode = this.SafeOnAction(name, @params, isServerCommand);
    if (this.OnEventProcessingComplete != null)
      this.OnEventProcessingComplete(name, @params);
    return errorCode.IsOk();
  }

  public event Action OnRecursiveActionCallError;

  /// <summary>
  /// Must run before any command, query or response handling. Every method that touches _context or
  /// _environment depends on these two fields.
  /// </summary>
  public void CreateContextAndEnv()
  {
    this._context = this.Use<ISharedLogicLoader>().GetContext();
    this._environment = this.Use<ISharedLogicLoader>().GetEnvironment();
  }

  /// <summary>
  /// Starts the initial data load. A second call while a load is pending throws. If the loader
  /// returns no task, nothing is subscribed and IsInitialized stays false.
  /// </summary>
  public void Init()
  {
    UserEventLog.LogEvent(UserEventType.loading_evt, null, EvtLoadingSender.LoadingEvent._064_init_request.ToString(), "000", "0");
    TimeTracker.Instance.Start(EvtLoadingSender.LoadingEvent._064_init_request.ToString());
    if (this._initTask != null)
      throw new Exception("INIT DOESNT FINISH!");
    this._initTask = this.Use<IGameDataLoader>().Init();
    if (this._initTask == null)
      return;
    // InitCompleteHandler clears _initTask only on full success. For example, a task that
    // completes with success=false leaves _initTask set, so initialized is false and IsInitialized
    // is not raised. The field is cleared afterwards either way, so Init can be called again.
    this._initTask.CompleteHandler = (_task, _success) =>
    {
      this.InitCompleteHandler(_task, _success);
      this.UnintTask(_task);
      bool initialized = this._initTask == null;
      this._initTask = null;
      if (!initialized)
        return;
      this.IsInitialized = true;
      this.Use<IActiveEventsHolder>().UpdateCurrentEvents();
    };
    // Cancellation goes to OnError, which retries Init twice with delays and raises InitFailed on
    // the third failure.
    this._initTask.OnCancel += new Action<ATask>(this.OnError);
  }

  /// <summary>
  /// Room switch that reuses the init path. The task goes into _initTask, and its failure shows a
  /// connection dialog instead of retrying.
  /// </summary>
  public void InitSwitchRoom(UserId hybridId)
  {
    this._goToHybrid = hybridId;
    this.Container.Use<ISocialManager>().SetNewMapOwner(hybridId);
    this._initTask = this.Use<IGameDataLoader>().SwitchRoom(hybridId);
    if (this._initTask == null)
      return;
    // InitCompleteHandler already applies the response, so SwitchRoomCompleteHandler gets
    // needHandleResponse false to avoid handling the same data twice.
    this._initTask.CompleteHandler = (task, success) =>
    {
      this.Container.Use<ISocialManager>().ApplyMapOwner((UserId) null);
      this.InitCompleteHandler(task, success);
      this.SwitchRoomCompleteHandler(task, success, false);
      this.UnintTask(task);
    };
    this._initTask.OnCancel += new Action<ATask>(this.OnInitSwitchRoomError);
  }

  /// <summary>
  /// Returns null without starting anything while another switch is in progress. Otherwise it
  /// records the target so OnSwitchRoomError can retry it, and returns the task to the caller.
  /// </summary>
  public ServerLoaderTask SwitchRoom(UserId hybridId)
  {
    DebugLogs.D.Log((object) "SharedLogic", string.Format("{0} ({1})", nameof (SwitchRoom), hybridId));
    IGameDataLoader gameDataLoader = this.Use<IGameDataLoader>();
    if (gameDataLoader.SwitchRoomInProgress)
      return null;
    this._goToHybrid = hybridId;
    this.Container.Use<ISocialManager>().SetNewMapOwner(hybridId);
    ServerLoaderTask serverLoaderTask = gameDataLoader.SwitchRoom(hybridId);
    if (serverLoaderTask != null)
    {
      serverLoaderTask.CompleteHandler = (_task, _success) =>
      {
        this.SwitchRoomCompleteHandler(_task, _success, true);
        this.UnintTask(_task);
      };
      serverLoaderTask.OnCancel += new Action<ATask>(this.OnSwitchRoomError);
    }
    return serverLoaderTask;
  }

  public IContextEventDispatcher ContextEvents => this.Use<IContextEventDispatcher>();

  /// <summary>
  /// Ignores false, so the queue survives an unsuccessful send. On true the subscription is removed
  /// before replay, so the next batch must subscribe again through OnActionAfterBatch.
  /// </summary>
  private void SendActionsCompleted(bool result)
  {
    if (!result)
      return;
    this.Use<IGameDataLoader>().OnSendActionsCompleted -= new Action<bool>(this.SendActionsCompleted);
    foreach (SharedController.CommandArgs delayedCommand in this._batchDelayedCommands)
      this.OnAction(delayedCommand.Name, delayedCommand.Parameters);
    this._batchDelayedCommands.Clear();
  }

  /// <summary>
  /// When the loader holds a FirstSharedAction, the command is reported as a NotExecuted conflict
  /// and never reaches the context.
  /// </summary>
  private ErrorCode SafeOnAction(
    string name,
    Dictionary<string, object> @params,
    bool isSharedCommand,
    bool logError = true)
  {
    if (this.Use<IGameDataLoader>().FirstSharedAction != null)
    {
      this.NotifyConflict(name, @params, ErrorCode.NotExecuted);
      return ErrorCode.NotExecuted;
    }
    return this.SafeOnActionInternal(name, @params, logError);
  }

  private ErrorCode SafeOnActionInternal(string name, Dictionary<string, object> @params, bool logError)
  {
    ExecuteResult executeResult = (ExecuteResult) null;
    // Set before anything else and cleared in finally, so OnAction's recursion guard covers the
    // whole execution, including upload.
    this._currentAction = name;
    try
    {
      // The time is always overwritten, while command_id and archipelago_id are added only when
      // the caller has not supplied them. Each step changes the caller's dictionary in place.
      this.AddServerTimeNow(@params);
      this.AddLastCommandId(@params);
      this.AddCurrentArchipelago(@params);
      bool isDelayed = this.IsDelayedCommand(name);
      bool isImmediate = this.IsImmediateCommand(name);
      try
      {
        // Delayed commands go through TryExecute and are not committed here. Other commands use
        // Execute and are committed below.
        executeResult = isDelayed ? this.TryExecuteScript(name, @params) : this.ExecuteScript(name, @params);
      }
      catch (Exception ex)
      {
        // Any exception from the context rolls back the environment and returns
        // ErrorCode.Exception without uploading.
        this.RollBackError(name, ex, logError);
        return ErrorCode.Exception;
      }
      if (executeResult.Error != null)
      {
        // With logError false, SendErrorToVertica is skipped, so the rollback is done directly.
        if (logError)
        {
          this.LogError(name, @params, executeResult.Error);
          this.SendErrorToVertica(isDelayed, executeResult.IsCritical, name, @params, executeResult.Error);
        }
        else
          this._environment.Rollback();
        // Only a non-critical failure of a delayed command is reported as a conflict here. Other
        // failures just return their error code.
        if (isDelayed && !executeResult.IsCritical)
          this.NotifyConflict(name, @params, executeResult.ErrorCode);
        return executeResult.ErrorCode;
      }
      if (!isDelayed)
        this.CommitChanges(executeResult, name, @params);
      // Runs for delayed and immediate commands alike. An empty hash throws ArgumentException,
      // which passes out through OnAction after the finally block has cleared the action.
      this.UploadAction(name, @params, executeResult, isImmediate, isDelayed);
      return executeResult.ErrorCode;
    }
    finally
    {
      this._currentAction = null;
      // The result is released even on early returns. It stays null only when execution threw.
      if (executeResult != null)
        executeResult.Release(this.Use<IConfig>().Factory);
    }
  }

  private bool IsImmediateCommand(string name) => this._context.IsImmediateCommand(name);

  /// <summary>
  /// Logs only when logError is set, but always rolls back, so the environment never keeps partial
  /// changes after an exception.
  /// </summary>
  private void RollBackError(string name, Exception ex, bool logError)
  {
    if (logError)
      DebugLogs.D.LogError((object) "Common", "Catch on execution of command " + name + Environment.NewLine + " " + ex.Message + " " + Environment.NewLine + ex.StackTrace);
    this._environment.Rollback();
  }

  private void ReleaseObject(AJSValue result) => this.Use<IConfig>().Factory.ReleaseObject(result);

  private void UploadAction(
    string name,
    Dictionary<string, object> @params,
    ExecuteResult result,
    bool isImmediateCommand,
    bool isDelayedCommand)
  {
    string hash = result.Hash;
    string longHash = result.LongHash;
    if (string.IsNullOrEmpty(hash))
      throw new ArgumentException(string.Format("Hash is null for command: {0}", name));
    DebugLogs.D.Log((object) "SharedLogic", "name: " + name + " short_hash: " + hash + " long_hash: " + longHash);
    this.Use<IGameDataLoader>().UploadAction(new GameAction()
    {
      Name = name,
      Hash = hash,
      LongHash = longHash,
      Params = @params,
      IsImmediateCommand = isImmediateCommand,
      IsDelayedCommand = isDelayedCommand
    });
  }

  /// <summary>
  /// The change set is read before Commit and then dispatched as storage events. A command can
  /// succeed overall yet carry a non-ok executor code, which is still reported as a conflict after
  /// the commit.
  /// </summary>
  private void CommitChanges(
    ExecuteResult result,
    string commandName,
    Dictionary<string, object> commandParams)
  {
    AJSValue changes = result.Changes;
    this._environment.Commit();
    this.Use<IContextEventDispatcher>().DispatchStorageEvents(changes);
    if (result.ExecutorErrorCode.IsOk())
      return;
    this.NotifyConflict(commandName, commandParams, result.ExecutorErrorCode);
  }

  /// <summary>
  /// A non-critical failure of a delayed command is logged as a warning, and any other failure as
  /// an error. The JS line is appended only when it is positive. Every call ends with a rollback,
  /// which is why callers do not roll back again.
  /// </summary>
  private void SendErrorToVertica(
    bool isSharedCommand,
    bool isCritical,
    string name,
    Dictionary<string, object> @params,
    CoreShared.Error error)
  {
    string message = string.Format("Catch on {0} {1} ", isSharedCommand ? "shared" : string.Empty, name);
    StringBuilder stringBuilder = new StringBuilder();
    stringBuilder.AppendLine(error.ToString());
    if (error.Line > 0)
      stringBuilder.AppendLine("  at serverContext.js: " + error.Line);
    stringBuilder.AppendLine("  user params:" + Environment.NewLine + JsonUtils.Serialize(@params));
    if (isSharedCommand && !isCritical)
      DebugLogs.D.LogWarning((object) "SharedLogic", message + ": " + stringBuilder);
    else
      DebugLogs.D.LogError((object) "SharedLogic", message + stringBuilder);
    this._environment.Rollback();
  }

  /// <summary>
  /// Called from OnAction when the clock is judged invalid, and restarts data loading with the
  /// given message keys.
  /// </summary>
  private static void RunGameDataReload() => Locator.Updater.GameDataReload("time_hack_found", "need_restart_title");

  private void LogError(string name, Dictionary<string, object> args, CoreShared.Error error)
  {
    DebugLogs.D.Log((object) "SharedLogic", "request: " + name + " " + JsonUtils.Serialize(args));
    DebugLogs.D.Log((object) "SharedLogic", "error: " + JsonUtils.Serialize(error));
  }

  public bool IsDelayedCommand(string name) => this._context.IsDelayedCommand(name);

  public bool IsSkippableCommand(string name) => this._context.IsSkippableCommand(name);

  /// <summary>
  /// Execute and TryExecute differ only in the context call. Both convert the parameter dictionary
  /// to a JS value through the config factory first.
  /// </summary>
  private ExecuteResult ExecuteScript(string name, Dictionary<string, object> args) => this._context.Execute(name, this.Use<IConfig>().Factory.JSValueUtil().ConvertToJsValue(args));

  private ExecuteResult TryExecuteScript(string name, Dictionary<string, object> args) => this._context.TryExecute(name, this.Use<IConfig>().Factory.JSValueUtil().ConvertToJsValue(args));

  private void AddCurrentArchipelago(Dictionary<string, object> _params)
  {
    if (_params.ContainsKey("archipelago_id"))
      return;
    _params.Add("archipelago_id", this.Use<INavigationService>().CurrentArchipelago);
  }

  private void AddLastCommandId(Dictionary<string, object> _params)
  {
    if (_params.ContainsKey("command_id"))
      return;
    // Uses the next id after the last one recorded in options, for example 41 becomes 42. The
    // counter is not advanced here.
    _params.Add("command_id", this.Options.LastCommandId + 1);
  }

  /// <summary>
  /// The cast to long drops any fractional part of the environment's server time.
  /// </summary>
  private void AddServerTimeNow(Dictionary<string, object> _params) => _params["time"] = (long) this._environment.GetServerTimeNow();

  /// <summary>
  /// True means the time provider reports the clock as invalid. OnAction treats true as a reason to
  /// reload instead of executing.
  /// </summary>
  private bool CheckIsValidTime() => !this.Container.Use<ITimeProvider>().IsValidTime;

  private bool CheckSwitchRoomInProgress() => this.Use<IGameDataLoader>().SwitchRoomInProgress;

  /// <summary>
  /// Runs a read-only query. The result is an enum value: index 0 returns its first parameter, and
  /// index 1 logs the error and returns a JS null. Any other index falls out of the switch, and the
  /// method throws after the result has been released.
  /// </summary>
  public AJSValue Query(string name, params object[] args)
  {
    if (args == null)
      throw new ArgumentNullException(nameof (args));
    IFactory factory = this.Use<IConfig>().Factory;
    AJSValue jsArgs = factory.JSValueUtil().ConvertToJsValue(args.ToList());
    AJSValue ajsValue = null;
    try
    {
      ajsValue = this._context.Query(name, jsArgs);
      switch (factory.JSValueUtil().GetEnumIndex(ajsValue))
      {
        case 0:
          return factory.JSValueUtil().GetEnumParams(ajsValue)[0];
        case 1:
          AJSValue enumParam = factory.JSValueUtil().GetEnumParams(ajsValue)[0];
          DebugLogs.D.LogError((object) "SharedLogic", string.Format("Error while executing query '{0}' with args '{1}': {2}", name, JsHelper.JSON.ToString(jsArgs), JsHelper.JSON.ToString(enumParam)));
          return factory.CreateValue(null);
      }
    }
    finally
    {
      if (ajsValue != null)
        factory.ReleaseObject(ajsValue);
    }
    throw new Exception("Something wrong happened in js");
  }

  /// <summary>
  /// Releases the loader's response data once a completion handler has finished with it. Any task
  /// that is not a ServerLoaderTask throws.
  /// </summary>
  private void UnintTask(ATask task)
  {
    if (!(task is ServerLoaderTask serverLoaderTask))
      throw new Exception("Init task must be ServerLoaderTask");
    this.Container.Use<IConfig>().Factory.ReleaseObject(serverLoaderTask.Loader.Data);
  }

  /// <summary>
  /// The handler is cleared and the task checked against _initTask first, so a stale task throws
  /// instead of applying its data. On failure, or when the task reports errors, it returns with
  /// _initTask still set. On success the token is sent, the context is reset before the response is
  /// applied, and only then are listeners notified.
  /// </summary>
  private void InitCompleteHandler(ServerLoaderTask task, bool success)
  {
    UserEventLog.LogEvent(UserEventType.loading_evt, null, EvtLoadingSender.LoadingEvent._064_init_request.ToString(), "100", TimeTracker.Instance.End(EvtLoadingSender.LoadingEvent._064_init_request.ToString()).ToString());
    task.CompleteHandler = null;
    if (this._initTask != task)
      throw new Exception("Wrong init completed.");
    this._errorCount = 0;
    DebugLogs.D.Log((object) "SharedLogic", "On init complete");
    task.OnCancel -= new Action<ATask>(this.OnError);
    task.OnCancel -= new Action<ATask>(this.OnInitSwitchRoomError);
    if (!success)
      return;
    string description = null;
    string errorType = null;
    if (task.HasErrors(out description, out errorType))
      return;
    this.Use<DevelopmentLogger>().Log("Init received");
    this.SendToken();
    this._context.Reset();
    this.HandleResponse(task.Loader.Data);
    this._initTask = null;
    if (this.InitCompleted != null)
      this.InitCompleted();
    DebugLogs.D.Log((object) "SharedLogic", "Initial actions done");
    if (Locator.MainEntry != null)
    {
      UncaughtExceptionReporter.TryLogCrashReport();
      UncaughtExceptionReporter.ResetReporter(this.Container.Use<IConfig>().BuildNumber);
    }
    // A config setting can force a native crash right after init completes.
    if (this.Container.Use<IConfig>().CrashOnStart == CrashOnStartType.NativeAfterInit)
      CrashGenerator.CrashByNativeError();
    this.Use<IGameDataLoader>().UnusedServicesHandler(task);
  }

  private void SendToken()
  {
    JSONLoader jsonLoader = new JSONLoader(this.Container.Use<IConfig>().Factory);
    SetTokenTask setTokenTask = new SetTokenTask(jsonLoader);
    setTokenTask.CreateSetTokenRequest(this.Container);
    setTokenTask.Start();
  }

  /// <summary>
  /// Always resets the error count and clears the switch-in-progress flag, even on failure, so a
  /// new switch can start. OnSwitchRoomCompleted fires only after a successful, error-free
  /// response, and is followed by placing help markers on a friend map.
  /// </summary>
  private void SwitchRoomCompleteHandler(
    ServerLoaderTask task,
    bool success,
    bool needHandleResponse = true)
  {
    this._errorCount = 0;
    task.CompleteHandler = null;
    task.OnCancel -= new Action<ATask>(this.OnSwitchRoomError);
    this.Use<IGameDataLoader>().SwitchRoomInProgress = false;
    if (!success)
      return;
    string description = string.Empty;
    string errorType = string.Empty;
    if (task.HasErrors(out description, out errorType))
      return;
    this.Container.Use<ISocialManager>().ApplyMapOwner((UserId) null);
    if (needHandleResponse)
      this.HandleResponse(task.Loader.Data);
    if (this.OnSwitchRoomCompleted != null)
      this.OnSwitchRoomCompleted();
    this.CreateSuns();
    DebugLogs.D.Log((object) "SharedLogic", "Switch room complete in shared controller");
  }

  /// <summary>
  /// Acts only on a friend's map. When the friend's help info needs a new selection, random
  /// habitats are chosen and sent through SetFriendHelp. Then every help habitat that belongs to
  /// the current archipelago and has a HabitatMapObjectView is marked as helpable.
  /// </summary>
  private void CreateSuns()
  {
    if (this.Container.Use<ISocialManager>().MapState != MapSocialState.FRIEND_MAP)
      return;
    PlayerPreferences.FriendWasVisited = true;
    DebugLogs.D.Log((object) "SharedLogic", "Создаем солнца");
    IMapView mapView = this.Use<IMapView>();
    IPlayerModel playerModel = this.Use<IDataCenter>().PlayerModel;
    INavigationService navigationService = this.Use<INavigationService>();
    IDataCenter dataCenter = this.Use<IDataCenter>();
    if (playerModel.CurrentFriendInfo.Help.IsNeedNewSelection)
    {
      DebugLogs.D.Log((object) "SharedLogic", "Выбираем новые хаббитаты...");
      IList<int> habitatIds = this.GetRandomHabitats(dataCenter).Select(x => x.ItemId).ToList();
      SharedLogicCommands.SetFriendHelp(playerModel.CurrentFriendInfo.UserId, habitatIds);
    }
    IEnumerable<HabitatMapObjectView> objectViews = playerModel.CurrentFriendInfo.Help.HabitatIds.Where(id => dataCenter.ArchipelagosIndex.HasItem(navigationService.CurrentArchipelago, id)).ToList().Select(x => mapView.GetView(x)).OfType<HabitatMapObjectView>();
    ExtendedEnumerable.ForEach(objectViews, x => x.CanHelpFriend = true);
  }

  /// <summary>
  /// Eligible habitats have StateId 2 or higher. Ordering by fresh Guids shuffles them, and up to
  /// three are taken, so with five eligible three are returned and with two eligible both are.
  /// </summary>
  private IList<HabitatMapObjectModel> GetRandomHabitats(IDataCenter dataCenter)
  {
    IList<HabitatMapObjectModel> eligibleHabitats = dataCenter.ModelsPool.GetObjects<HabitatMapObjectModel>().Where(x => x.StateId >= 2).ToList();
    IList<HabitatMapObjectModel> chosenHabitats = eligibleHabitats.OrderBy(x => Guid.NewGuid()).Take(3).ToList();
    DebugLogs.D.Log((object) "SharedLogic", string.Format("Всего хабитатов {0}: {1}", eligibleHabitats.Count, string.Join(", ", eligibleHabitats.Select(x => x.ItemId.ToString(CultureInfo.InvariantCulture)).ToArray())));
    DebugLogs.D.Log((object) "SharedLogic", string.Format("Выбранны случайно {0}: {1}", chosenHabitats.Count, string.Join(", ", chosenHabitats.Select(x => x.ItemId.ToString(CultureInfo.InvariantCulture)).ToArray())));
    return chosenHabitats;
  }

  /// <summary>
  /// Options are read first. The admin flag is optional, and server_time syncs both the environment
  /// and the time provider. A missing session id or user hybrid id reloads the app and skips the
  /// response. A response carrying an error property rolls back, shows a dialog whose button
  /// reloads the app, logs the error, and throws. Otherwise the environment is committed before the
  /// changes are dispatched.
  /// </summary>
  private void HandleResponse(AJSValue data)
  {
    UserEventLog.LogEvent(UserEventType.loading_evt, null, EvtLoadingSender.LoadingEvent._065_processing_init.ToString(), "000", "0");
    TimeTracker.Instance.Start(EvtLoadingSender.LoadingEvent._065_processing_init.ToString());
    AJSValue options = data.GetProperty("options");
    if (options.HasProperty("admin"))
      this.Container.Use<IConfig>().IsAdmin = options.GetProperty("admin").AsBool;
    double serverTime = options.GetProperty("server_time").AsNumber;
    this._environment.SyncTime(serverTime);
    this.Container.Use<ITimeProvider>().SyncTime(serverTime);
    string sessionId = options.GetProperty("sq_session_id").AsString;
    DebugLogs.D.Log((object) "SharedLogic", "Our session:" + sessionId);
    if (sessionId == null)
      DebugLogs.D.LogError((object) "SharedLogic", "Received sessionId is NULL");
    // The session id is written only when it differs, so the stored value matches the latest
    // response before the null check below.
    if (PlayerPreferences.SqSessionId != sessionId)
      PlayerPreferences.SqSessionId = sessionId;
    if (PlayerPreferences.SqSessionId == null || this.Container.Use<IConfig>().UserHybridId == null)
    {
      DebugLogs.D.LogWarning((object) "SharedLogic", "RELOADING APP: sessionId='" + PlayerPreferences.SqSessionId + "', userHybridId='" + this.Container.Use<IConfig>().UserHybridId + "'");
      Locator.Updater.ReloadApp(ReloadResaon.NoSessionInfo);
    }
    else
    {
      DebugLogs.D.Log((object) "SharedLogic", "HandleResponse");
      AJSValue ajsValue = this._context.HandleServerResponse(data);
      UserEventLog.LogEvent(UserEventType.loading_evt, null, EvtLoadingSender.LoadingEvent._065_processing_init.ToString(), "100", TimeTracker.Instance.End(EvtLoadingSender.LoadingEvent._065_processing_init.ToString()).ToString());
      if (ajsValue.HasProperty("error"))
      {
        UserEventLog.LogEvent(UserEventType.loading_evt, null, EvtLoadingSender.LoadingEvent._066_bad_state_processing.ToString(), "000", "0");
        TimeTracker.Instance.Start(EvtLoadingSender.LoadingEvent._066_bad_state_processing.ToString());
        this._environment.Rollback();
        Locator.Updater.ShowErrorDialog(Locale.Instance.GetString("error_corrupted_state", this.Container.Use<IConfig>().UserHybridId), null, ServerError.HANDLE_SERVER_RESPONSE_COMMAND_ERROR, () => Locator.Updater.ReloadApp(ReloadResaon.Error1005));
        haxe.root.Error asHaxeError = ajsValue.GetProperty("error").As<haxe.root.Error>();
        string errorMessage = string.Format("Crash on ServerResponseHandlerCommand : {0}. ErrorCode:{3} at {1}:{2}", asHaxeError.message, asHaxeError.line, asHaxeError.column, asHaxeError.error_code);
        this.LogErrorMessage(errorMessage);
        throw new Exception(asHaxeError.message);
      }
      DebugLogs.D.Log((object) "SharedLogic", "JS DataStorage Inited");
      this._environment.Commit();
      DebugLogs.D.Log((object) "SharedLogic", "Environment commited");
      UserEventLog.LogEvent(UserEventType.loading_evt, null, EvtLoadingSender.LoadingEvent._067_client_world_creating.ToString(), "000", "0");
      TimeTracker.Instance.Start(EvtLoadingSender.LoadingEvent._067_client_world_creating.ToString());
      this.DispatchChanges(ajsValue);
      UserEventLog.LogEvent(UserEventType.loading_evt, null, EvtLoadingSender.LoadingEvent._067_client_world_creating.ToString(), "100", TimeTracker.Instance.End(EvtLoadingSender.LoadingEvent._067_client_world_creating.ToString()).ToString());
      this.Container.Use<IConfig>().Factory.ReleaseObject(ajsValue);
      DebugLogs.D.Log((object) "SharedLogic", "Object released");
    }
  }

  private void LogErrorMessage(string errorMessage)
  {
    UserEventLog.LogEvent(UserEventType.loading_evt, null, EvtLoadingSender.LoadingEvent._066_bad_state_processing.ToString(), "100", TimeTracker.Instance.End(EvtLoadingSender.LoadingEvent._066_bad_state_processing.ToString()).ToString());
    DebugLogs.D.LogError((object) "SharedLogic", "Handle response error : " + errorMessage);
  }

  /// <summary>
  /// Dispatches only the changes sub-object, then releases it. HandleResponse releases the outer
  /// result separately.
  /// </summary>
  private void DispatchChanges(AJSValue result)
  {
    AJSValue jsObj = result["changes"];
    this.Use<DevelopmentLogger>().Log("JS init response handled. DS created");
    this.Use<IContextEventDispatcher>().DispatchStorageEvents(jsObj);
    this.Use<DevelopmentLogger>().Log("C# init response handled. Models/views created");
    DebugLogs.D.Log((object) "SharedLogic", "State applied");
    this.Container.Use<IConfig>().Factory.ReleaseObject(jsObj);
  }

  /// <summary>
  /// Failure of InitSwitchRoom. No retry is scheduled; the pending task is dropped, visit and
  /// battle-scene state are cleared, and a connection-lost dialog is shown.
  /// </summary>
  private void OnInitSwitchRoomError(ATask task)
  {
    this.OnCommonError(task);
    ++this._errorCount;
    this._initTask = null;
    this.Use<IGameStateService>().OpenBattleSceneWindowType = EventOnBattleSceneStart.NONE;
    Locator.VisitUserHybridId = UserId.Empty;
    Locator.Updater.ShowErrorDialog("internetConnectionLostMessage", null, ServerError.BUNDLE_DOWNLOAD_FAILED, () => Locator.Updater.ErrorDialogOkPressedHandler());
  }

  /// <summary>
  /// Retries Init after _errorTimes[count] while fewer than three failures have been counted. For
  /// example, failures 1 and 2 retry after 1 and 2. On failure 3 the counter goes back to 0 and
  /// InitFailed is raised instead.
  /// </summary>
  private void OnError(ATask task)
  {
    this.OnCommonError(task);
    ++this._errorCount;
    this._initTask = null;
    if (this._errorCount < 3)
    {
      this.Use<CoroutineDispatcher>().InvokeMethod(this, new Action(this.ReInit), this._errorTimes[this._errorCount]);
    }
    else
    {
      this._errorCount = 0;
      if (this.InitFailed == null)
        return;
      this.InitFailed();
    }
  }

  private void ReInit() => this.Init();

  private void SwitchRoom() => this.SwitchRoom(this._goToHybrid);

  /// <summary>
  /// Shared cleanup for init-path failures. It clears the switch flag and detaches both init cancel
  /// handlers from the task so it cannot call back again.
  /// </summary>
  private void OnCommonError(ATask task)
  {
    if (task == null)
      throw new ArgumentNullException(nameof (task));
    if (!(task is ServerLoaderTask serverLoaderTask))
      throw new Exception("task must be ServerLoaderTask in OnCommonError");
    DebugLogs.D.LogWarning((object) "SharedLogic", "OnCommonError: " + serverLoaderTask.Loader.RawData);
    this.Use<IGameDataLoader>().SwitchRoomInProgress = false;
    serverLoaderTask.CompleteHandler = null;
    serverLoaderTask.OnCancel -= new Action<ATask>(this.OnError);
    serverLoaderTask.OnCancel -= new Action<ATask>(this.OnInitSwitchRoomError);
  }

  /// <summary>
  /// Retries the public SwitchRoom with the stored target after 1 and then 2, and stops quietly at
  /// the third failure. The count is not reset here, and a later successful switch resets it.
  /// </summary>
  private void OnSwitchRoomError(ATask task)
  {
    if (task == null)
      throw new ArgumentNullException(nameof (task));
    if (!(task is ServerLoaderTask serverLoaderTask))
      throw new Exception("task must be ServerLoaderTask in OnSwitchRoomError");
    serverLoaderTask.OnCancel -= new Action<ATask>(this.OnSwitchRoomError);
    this.Use<IGameDataLoader>().SwitchRoomInProgress = false;
    ++this._errorCount;
    if (this._errorCount >= 3)
      return;
    this.Use<CoroutineDispatcher>().InvokeMethod(this, new Action(this.SwitchRoom), this._errorTimes[this._errorCount]);
  }

  public void RemoveListeners() => this.OnSwitchRoomCompleted = null;

  public void OnSwitchArchipelago() => this.CreateSuns();

  /// <summary>
  /// Applies server data to the context and dispatches its changes without the session checks,
  /// commit or error handling of HandleResponse.
  /// </summary>
  public void UnconditionalDataSetToState(AJSValue data)
  {
    AJSValue result = this._context.HandleServerResponse(data);
    this.DispatchChanges(result);
  }

  /// <summary>
  /// Executes and commits a command the server has accepted, without the parameter stamping or
  /// recursion guard of OnAction. A success resets the rerun counter used by
  /// SharedCommandConfilicted.
  /// </summary>
  public void SharedCommandAccepted(GameAction action)
  {
    ExecuteResult executeResult = this.ExecuteScript(action.Name, action.Params);
    try
    {
      if (executeResult.Error != null)
      {
        this.LogError(action.Name, action.Params, executeResult.Error);
        this.SendErrorToVertica(true, executeResult.IsCritical, action.Name, action.Params, executeResult.Error);
        // The server has already run the command, so any failure here is a conflict (a critical one reloads).
        this.NotifyConflict(action.Name, action.Params, executeResult.ErrorCode);
        return;
      }
      this.CommitChanges(executeResult, action.Name, action.Params);
      this._conflictCount = 0;
    }
    finally
    {
      executeResult.Release(this.Use<IConfig>().Factory);
    }
  }

  public double GetServerTimeNow() => this._environment.GetServerTimeNow();

  public string GetUseServiceCommandName(string serviceId) => this._context.GetUseServiceCommandName(serviceId);

  /// <summary>
  /// Reports a WrongGuildId conflict if any failed server command is not skippable. An empty list
  /// reports nothing.
  /// </summary>
  public void ServerCommandFailed(
    string commandName,
    Dictionary<string, object> commandParams,
    AJSValue failedServerCommands)
  {
    if (failedServerCommands.ToList().Select(p => this.Use<Parsing.IModelParser>().Parse<ServiceCommandError>(p)).Any(p => !this.IsSkippableCommand(p.Name)))
      this.NotifyConflict(commandName, commandParams, ErrorCode.WrongGuildId);
  }

  /// <summary>
  /// Skippable commands are reported immediately. Others are rerun without error logging while the
  /// counter is at most 5. Starting from 0, six successful reruns bring it to 6, and the seventh
  /// conflict is reported as MaxConflictCount. A failed rerun reports its own code, and
  /// NotifyConflict resets the counter.
  /// </summary>
  public void SharedCommandConfilicted(string commandName, Dictionary<string, object> commandParams, ErrorCode errorCode)
  {
    if (this.IsSkippableCommand(commandName))
    {
      this.NotifyConflict(commandName, commandParams, errorCode);
    }
    else
    {
      if (this._conflictCount > 5)
      {
        this.NotifyConflict(commandName, commandParams, ErrorCode.MaxConflictCount);
      }
      else
      {
        ErrorCode rerunErrorCode = this.SafeOnAction(commandName, commandParams, true, false);
        if (!rerunErrorCode.IsOk())
          this.NotifyConflict(commandName, commandParams, rerunErrorCode);
        else
          ++this._conflictCount;
      }
    }
  }

  /// <summary>
  /// Reports only the first failed service that is not skippable, using that service's error code.
  /// If every service is skippable, nothing happens.
  /// </summary>
  public void SharedServicesFailed(
    string commandName,
    Dictionary<string, object> commandParams,
    AJSValue failedServices)
  {
    CoreShared.ServiceError nonSkippable = failedServices.ToList().Select(p => this.Use<Parsing.IModelParser>().Parse<CoreShared.ServiceError>(p)).FirstOrDefault(p => !this._context.IsSkippableService(p.ServiceId));
    if (nonSkippable == null)
      return;
    this.NotifyConflict(commandName, commandParams, nonSkippable.ErrorCode);
  }

  /// <summary>
  /// True for an empty list, since All holds when there are no services.
  /// </summary>
  public bool OnlySkippableServices(AJSValue failedServices) => failedServices.ToList().Select(p => this.Use<Parsing.IModelParser>().Parse<CoreShared.ServiceError>(p)).All(p => this._context.IsSkippableService(p.ServiceId));

  /// <summary>
  /// Always resets the rerun counter and publishes the conflict event. If the scenario service
  /// reports the conflict scenario as ready and the code is not critical, that is all. Otherwise a
  /// ConflictVm is built and the conflict scenario is started.
  /// </summary>
  private void NotifyConflict(string commandName, Dictionary<string, object> commandParams, ErrorCode errorCode)
  {
    this._conflictCount = 0;
    this.Use<IEventDispatcher>().Publish(new SharedCommandConfilctEvent(commandName, commandParams, errorCode));
    if (this.Use<IScenarioService>().ScenarioIsReady(typeof (SharedCommandConflictScenario)) && !errorCode.IsCritical())
      return;
    ConflictVm viewModel = new ConflictVm(this.Container, this.Use<IViewModelFactory>(), commandName, commandParams, errorCode);
    this.Use<IScenarioService>().StartScenario<SharedCommandConflictScenario>(viewModel);
  }

  /// <summary>
  /// Name and parameters of one command held in _batchDelayedCommands until the batch send
  /// succeeds.
  /// </summary>
  private class CommandArgs
  {
    public string Name { get; set; }

    public Dictionary<string, object> Parameters { get; set; }
  }
}
