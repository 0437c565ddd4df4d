/*
 * Sends the hybrid-session server requests (create, get, copy and set) as AuthLoaderTask instances
 * and turns each reply into an event for the authenticators. Create, get and copy share OnCancel
 * as their failure path, which counts failures in _currentConnectionErrorCnt. SetHybrid reports
 * failure and cancel through its own events instead. Success events are raised directly, so a
 * handler has to be attached before the request completes.
 */
namespace Garsatia.SocialManagement
{
    using System;
    using UnityEngine;

    public class SessionReceiver : ServiceBase, ISessionReceiver, IServiceBase
    {
        /// <summary>
        /// Failure count at which a failed CopyWorld stops falling back to creating a new world.
        /// </summary>
        private const int MAX_FAIL_COUNT = 3;
        /// <summary>
        /// Counts OnCancel calls since the last successful GetHybrid or CopyWorld; a successful
        /// CreateHybrid does not reset it.
        /// </summary>
        private int _currentConnectionErrorCnt;
        /// <summary>The task of the last CopyWorld request, the only request a bound world refuses.</summary>
        private ATask _copyWorldTask;
        private SocialNetworkAuthenticateManager _socialManager;

        public event Action<DLSession> OnGetHybrid;

        public event Action<DLSession> OnCreateHybrid;

        public event Action OnSetHybrid;

        public event Action<string, DLSession, DLSession> OnCopyWorld;

        public event Action<IdType, string> OnHandleEmptyWorld;

        public event Action OnAuthFailed;

        public event Action<ATask> OnSetHybridCancelled;

        public event Action<ATask> OnSetHybridFailed;

        /// <summary>
        /// Asks the server to create a world for id; once the reply goes through the server message
        /// resolver, builds the session from its uid and key fields and raises OnCreateHybrid.
        /// </summary>
        public void CreateHybrid(IdType type, string id, bool isFacebook = false)
        {
            DebugLogs.D.Log("Social", "HybridSessionReceiver | CreateHybrid", new object[0]);
            DebugLogs.D.Log("Social", "CreateHybrid type = " + type + "    id = " + id, new object[0]);
            AuthLoaderTask task = new AuthLoaderTask(new JSONLoader(base.Use<IConfig>().Factory), id, base.Container);
            task.CreateWorldRequest(isFacebook);
            task.OnComplete += delegate (ATask tt) {
                AuthLoaderTask loaderTask = tt as AuthLoaderTask;
                if (loaderTask == null)
                {
                    throw new Exception("t must be AuthLoaderTask in SessionReceiver");
                }
                // The session is built inside the resolver callback, so it exists only if the
                // resolver invokes it; the bool it passes is not read.
                base.Use<IServerMessageResolver>().ResolveMessage(task.Loader.Data, delegate (bool b) {
                    string sessionId = task.Loader.Data.GetProperty("uid").AsString;
                    string authKey = task.Loader.Data.GetProperty("key").AsString;
                    DLSession session = new DLSession(id, authKey, sessionId, type);
                    this.OnCreateHybrid(session);
                });
            };
            task.OnCancel += new Action<ATask>(this.OnCancel);
            task.Start();
            // The tutor_start preference is deleted as soon as the request starts, not when it
            // succeeds.
            PlayerPrefs.DeleteKey("tutor_start");
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Fetches the world bound to id and picks one of three outcomes: a raw body of null means
        /// no world, an error_code of auth_failed means a rejected login, anything else is read as
        /// a session.
        /// </summary>
        public void GetHybrid(IdType type, string id, bool isFacebook = false)
        {
            DebugLogs.D.Log("Social", "HybridSessionReceiver | GetHybrid", new object[0]);
            DebugLogs.D.Log("Social", "GetHybrid type = " + type + "    id = " + id, new object[0]);
            JSONLoader loader = new JSONLoader(base.Use<IConfig>().Factory);
            AuthLoaderTask task = new AuthLoaderTask(loader, id, base.Container);
            task.GetHybridRequest(isFacebook);
            task.OnComplete += delegate (ATask t) {
                this._currentConnectionErrorCnt = 0;
                // Compares the raw text: a body that is exactly null means this id has no world
                // yet.
                if (loader.RawData == "null")
                {
                    DebugLogs.D.Log("Social", "is empty world", new object[0]);
                    this.OnHandleEmptyWorld(type, id);
                }
                else if (loader.Data.HasProperty("error_code") && (loader.Data.GetProperty("error_code").AsString == "auth_failed"))
                {
                    DebugLogs.D.LogWarning("Social", type + " login failed; error_code: {auth_failed}; SocailId:" + base.Use<ISocialUser>().SocialLinkId, new object[0]);
                    this.OnAuthFailed();
                }
                else
                {
                    string sessionId = loader.Data.GetProperty("uid").AsString;
                    string authKey = loader.Data.GetProperty("key").AsString;
                    DLSession session = new DLSession(id, authKey, sessionId, type);
                    this.OnGetHybrid(session);
                }
            };
            task.OnCancel += new Action<ATask>(this.OnCancel);
            task.Start();
        }

        /// <summary>
        /// Any task other than an AuthLoaderTask throws here.
        /// </summary>
        public void OnCancel(ATask task)
        {
            DebugLogs.D.Log("Social", "HybridSessionReceiver | OnCancel", new object[0]);
            AuthLoaderTask authTask = task as AuthLoaderTask;
            if (authTask == null)
            {
                throw new Exception("task must be AuthLoaderTask in SessionReceiver");
            }
            // Example: from 0, a failed CopyWorld with an error message makes the count 1, below
            // 3, so a new world is created; if that create also fails the count is 2, but it is
            // not the copy task, so it goes to the critical reload.
            this._currentConnectionErrorCnt++;
            // Below MAX_FAIL_COUNT failures, a CopyWorld request that fails with an error message is
            // handled as a world bound to another account, and a new Game Center world is started
            // for SocialLinkId. Any other failure is reported as a server connection error.
            if (task == this._copyWorldTask && !string.IsNullOrEmpty(authTask.Loader.ErrorMessage) && this._currentConnectionErrorCnt < MAX_FAIL_COUNT)
            {
                DebugLogs.D.Log("Social", "Error copying world to GC acccount: world already bound to another GC account. Trying to create new world.", new object[0]);
                this.CreateHybrid(IdType.GAME_CENTER, base.Use<ISocialUser>().SocialLinkId.Id, false);
            }
            else
            {
                DebugLogs.D.LogException("Sessions", new InvalidOperationException("GetHybrid - Server connection error. Please restart the game."));
                // Reloads game data with the criticalErrorMessage key; the count is not reset
                // here.
                base.Use<ISceneUpdater>().GameDataLoaderOnReload("criticalErrorMessage");
            }
        }

        /// <summary>
        /// Sends a set-hybrid request under id with the source session's SessionId and AuthKey;
        /// typeTo is not sent and only comes back through OnCopyWorld.
        /// </summary>
        public void CopyWorld(DLSession typeFrom, DLSession typeTo, string id)
        {
            DebugLogs.D.Log("Social", "HybridSessionReceiver | CopyWorld", new object[0]);
            DebugLogs.D.Log("Social", string.Concat(new object[] { "CopyWorld   from ", typeFrom.SessionId, "   to ", typeTo.SessionId, "   id ", id }), new object[0]);
            JSONLoader loader = new JSONLoader(base.Use<IConfig>().Factory);
            AuthLoaderTask task = new AuthLoaderTask(loader, id, base.Container);
            task.SetHybridRequest(typeFrom.SessionId, typeFrom.AuthKey, false);
            task.OnComplete += delegate (ATask t) {
                this._currentConnectionErrorCnt = 0;
                this.OnCopyWorld(id, typeFrom, typeTo);
            };
            task.OnCancel += new Action<ATask>(this.OnCancel);
            // Kept so OnCancel can tell a failed copy from other failures; a later CopyWorld
            // replaces it.
            this._copyWorldTask = task;
            task.Start();
        }

        /// <summary>
        /// Sends a set-hybrid request for taskSessionId with the user's hybrid id and auth key from
        /// IConfig, flagged as Facebook only for FACEBOOK. A reply object with error_code raises
        /// OnSetHybridFailed, any other reply OnSetHybrid.
        /// </summary>
        public void SetHybrid(string taskSessionId, IdType type)
        {
            DebugLogs.D.Log("Social", "HybridSessionReceiver | SetHybrid", new object[0]);
            DebugLogs.D.Log("Social", "SetHybrid taskSessionId = " + taskSessionId + "   type = " + type, new object[0]);
            JSONLoader loader = new JSONLoader(base.Use<IConfig>().Factory);
            AuthLoaderTask task = new AuthLoaderTask(loader, taskSessionId, base.Container);
            bool isFacebook = type == IdType.FACEBOOK;
            task.SetHybridRequest(base.Use<IConfig>().UserHybridId, base.Use<IConfig>().AuthKey, isFacebook);
            task.OnComplete += delegate (ATask t) {
                DebugLogs.D.Log("Social", $"sethybryd received, loader.RawData is null:'{loader.RawData == null}' data: {loader.RawData} ", new object[0]);
                DebugLogs.D.Log("Social", $"sethybryd received, loader.Data is object:'{loader.Data.IsObject}'", new object[0]);
                if (loader.Data.IsObject && loader.Data.HasProperty("error_code"))
                {
                    DebugLogs.D.Log("Social", ">> Error link FB: " + loader.Data.GetProperty("error_code").ToString(), new object[0]);
                    this.OnSetHybridFailed(t);
                }
                else
                {
                    this.OnSetHybrid();
                }
            };
            // Adds the handlers attached to OnSetHybridCancelled at this moment; ones added later
            // are not called for this task, and cancel bypasses the shared failure count.
            task.OnCancel += this.OnSetHybridCancelled;
            task.Start();
        }
    }
}
