// The game's transport to its server (IGameDataLoader): the init and switch requests, and the
// player's commands uploaded in batches on the batch route (when batch_size are queued, after
// batch_delay seconds, or at once for immediate commands). An error reply goes to OnReload; the
// batch reply's verdicts go to the shared controller.
using System;
using System.Collections.Generic;
using Common.Models;
using Guilds.Models;
using Network.WebRequestBridge;
using UnityEngine;

public class GameDataLoader : ServiceBase, IGameDataLoader
{
    private readonly List<GameAction> mBatch = new List<GameAction>();
    private List<GameAction> mSending;
    private float mBatchAge;
    private IServiceExecutor mExecutor;

    public event Action<string> StatusChanged;
    public event Action<string> OnReload;
    public event Action<bool> OnSendActionsCompleted;
    public event Action onComplete;
    public event Action onTimerFail;

    // The session receivers and their dialogs live in the container; the old boot passes its own.
    public GameDataLoader(Authorizer authorizer, INativeDialogManager dialogManager) : base(Locator.Container)
    {
    }

    public bool SwitchRoomInProgress { get; set; }

    /// <summary>The first command of an upload the server did not take; commands wait until it is resent.</summary>
    public GameAction FirstSharedAction { get; private set; }

    public void SetServiceExecutor(IServiceExecutor executor)
    {
        mExecutor = executor;
    }

    public ServerLoaderTask Init()
    {
        return Send("init", Use<IConfig>().InitRoute, new Dictionary<string, string>());
    }

    public ServerLoaderTask SwitchRoom(UserId hybridId)
    {
        SwitchRoomInProgress = true;
        ServerLoaderTask task = Send("switch", Use<IConfig>().SwitchRoute, new Dictionary<string, string> { { "target", hybridId.ToString() } });
        task.OnComplete += t => SwitchRoomInProgress = false;
        task.OnCancel += t => SwitchRoomInProgress = false;
        return task;
    }

    public void UploadAction(GameAction action)
    {
        if (mBatch.Count == 0)
            mBatchAge = 0f;
        mBatch.Add(action);
        if (action.IsImmediateCommand)
            SaveActions();
    }

    /// <summary>Sends the queued commands now; with force, also when none are queued. Null when nothing is sent.</summary>
    public ServerLoaderTask SaveGameDataImmidiately(bool force = false)
    {
        if (mSending != null || (mBatch.Count == 0 && !force))
            return null;
        mSending = new List<GameAction>(mBatch);
        mBatch.Clear();
        Dictionary<string, string> args = new Dictionary<string, string>();
        ServerLoaderTask task = Send("batch", Use<IConfig>().BatchRoute, args, GameAction.CreateBatchObject(mSending, true));
        task.OnComplete += BatchSent;
        task.OnCancel += BatchFailed;
        return task;
    }

    public void SaveActions()
    {
        SaveGameDataImmidiately(false);
    }

    public void ClearBatchStorage()
    {
        mBatch.Clear();
        FirstSharedAction = null;
    }

    public void Update()
    {
        if (mBatch.Count == 0 || mSending != null)
            return;
        mBatchAge += Time.deltaTime;
        IConfig config = Use<IConfig>();
        if (mBatch.Count >= Math.Max(1, config.BatchSize) || mBatchAge >= config.BatchDelay)
            SaveActions();
    }

    /// <summary>The init reply's "unused_services" [{service, params}] are run by the executor.</summary>
    public void UnusedServicesHandler(ATask task)
    {
        ServerLoaderTask loaderTask = task as ServerLoaderTask;
        AJSValue data = loaderTask != null ? loaderTask.Loader.Data : null;
        if (mExecutor == null || data == null || !data.IsObject || !data.HasProperty("unused_services"))
            return;
        List<UnusedServiceData> services = new List<UnusedServiceData>();
        foreach (AJSValue service in data["unused_services"].ToList())
            services.Add(new UnusedServiceData { ServiceId = service["service"].AsString, Params = service.HasProperty("params") ? service["params"] : null });
        mExecutor.ProcessUnusedServices(services);
    }

    public void Reset()
    {
        mBatch.Clear();
        mSending = null;
        FirstSharedAction = null;
        SwitchRoomInProgress = false;
    }

    private ServerLoaderTask Send(string name, string route, Dictionary<string, string> args, object actions = null)
    {
        IConfig config = Use<IConfig>();
        JsonGameRequest request = new JsonGameRequest(config.GetRouteURL(route), args, Container);
        if (actions != null)
            request.AddField(new HTTPJson("actions", actions));
        ServerLoaderTask task = new ServerLoaderTask(new JSONLoader(config.Factory), request.ToWebRequest(), name);
        task.OnComplete += CheckReply;
        SetStatus(name + " sent");
        task.Start();
        return task;
    }

    private void CheckReply(ATask task)
    {
        string description, errorType;
        ServerLoaderTask loaderTask = (ServerLoaderTask)task;
        if (loaderTask.HasErrors(out description, out errorType))
        {
            SetStatus("error " + errorType);
            if (OnReload != null)
                OnReload(description ?? errorType);
        }
    }

    private void BatchSent(ATask task)
    {
        List<GameAction> sent = mSending;
        FirstSharedAction = null;
        mSending = null;
        AJSValue data = ((ServerLoaderTask)task).Loader.Data;
        List<AJSValue> results = data != null && data.IsObject && data.HasProperty("results") ? data["results"].ToList() : new List<AJSValue>();
        for (int i = 0; i < sent.Count; i++)
            Settle(sent[i], i < results.Count ? results[i] : null);
        SetStatus("batch done");
        if (OnSendActionsCompleted != null)
            OnSendActionsCompleted(true);
        if (onComplete != null)
            onComplete();
    }

    /// <summary>
    /// The server's verdict on one uploaded command (the reply's "results", in upload order): an
    /// error_code is a conflict, failed_services or failed_server_commands a failure; otherwise
    /// it is accepted, and a command that waited for the server runs now.
    /// </summary>
    private void Settle(GameAction action, AJSValue verdict)
    {
        ISharedController shared = Locator.SharedController;
        ErrorCode code;
        if (verdict != null && verdict.HasProperty("error_code"))
            shared.SharedCommandConfilicted(action.Name, action.Params, Enum.TryParse(verdict["error_code"].AsString.Replace("_", ""), true, out code) ? code : ErrorCode.Unknown);
        else if (verdict != null && verdict.HasProperty("failed_services"))
            shared.SharedServicesFailed(action.Name, action.Params, verdict["failed_services"]);
        else if (verdict != null && verdict.HasProperty("failed_server_commands"))
            shared.ServerCommandFailed(action.Name, action.Params, verdict["failed_server_commands"]);
        else if (action.IsDelayedCommand)
        {
            shared.SharedCommandAccepted(action);
            Use<IEventDispatcher>().Publish(new SharedCommandExecutedEvent(action));
        }
    }

    /// <summary>The commands go back to the front of the queue and wait for the next upload.</summary>
    private void BatchFailed(ATask task)
    {
        if (mSending.Count > 0)
            FirstSharedAction = mSending[0];
        mBatch.InsertRange(0, mSending);
        mSending = null;
        SetStatus("batch failed");
        if (OnSendActionsCompleted != null)
            OnSendActionsCompleted(false);
        if (onTimerFail != null)
            onTimerFail();
    }

    private void SetStatus(string status)
    {
        if (StatusChanged != null)
            StatusChanged(status);
    }
}
