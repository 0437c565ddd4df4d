/*
 * Picks, creates, fetches or copies a world session and hands it to listeners through
 * CallReceived. Sessions are kept per IdType in _keyStorage, together with LastId, the id of the
 * session chosen most recently; the unauthenticated path uses LastId to decide what to load.
 * InitialGCHandler splits on the login result. GcConnected reuses a cached Game Center session,
 * asks the player through ShowWorldSelectionDialog, or fetches a session with
 * GetAuthorizationData. GcDoesntConnected falls back to the device session or makes a new one.
 * Each server request is an AuthLoaderTask whose cancellation goes to OnCancel, which schedules
 * RertyRequest a limited number of times.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CommonSessionReceiver : Garsatia.SocialManagement.AHybridSessionReceiver
{
	/// <summary>
	/// Per-IdType session store passed in by the creator; its LastId records which session was
	/// delivered last.
	/// </summary>
	protected IdStorage _keyStorage;
    protected Action<string> _onServerError;
	private IdType _emptyType;
	private string _emptyId;
	
	protected int _currentConnectionErrorCnt;
	/// <summary>
	/// Set false only by Uninit; subclass callbacks check it before they deliver anything.
	/// </summary>
	protected bool _initialized = true;
	private const int MAX_FAIL_COUNT = 3;
	/// <summary>
	/// Delay before RertyRequest, keyed by failure count: the first failure waits 1.0 and the
	/// second 2.0, and the third reaches MAX_FAIL_COUNT and reports the error instead.
	/// </summary>
	private readonly Dictionary<int, float> _errorTimes = new Dictionary<int, float> {{1, 1.0f}, {2, 2.0f}, {3, 4.0f}};

	public CommonSessionReceiver(IdStorage keyStorage, Action<string> onServerError, IServiceContainer container, NativeDialogManager dialogManager = null) : base(container)
	{
		_keyStorage = keyStorage;
	    _onServerError = onServerError;
	}

    public override void Uninit()
    {
        ClearCallbacks();
        _currentConnectionErrorCnt = 0;
        _initialized = false;
        // Stopping this object's coroutines also drops any RertyRequest still waiting out its
        // delay.
        CoroutineDispatcher.Instance.StopForObject(this);
    }

    public virtual string GetLastId()
    {
        return _keyStorage.LastId;
    }

    public override void CreateHybridSession(bool skipAuthentication)
    {
        // Without a platform override, every request makes a new device world keyed by the local
        // user's social id.
        CreateNewWorld(IdType.DEVICE_ID, SocialManager.Instance.LocalUser.SocialId);
    }
	
	protected virtual void RertyRequest()
	{
        // The base retry gives up at once and reports the critical error; Android overrides it to
        // replay the request.
        if (_onServerError != null)
		    _onServerError("criticalErrorMessage");
	}

    /// <summary>
    /// Asks the server for a new world, stores the returned uid and key as the session for type,
    /// and sets it as LastId before delivering it. When linkFacebook is given, delivery waits until
    /// that callback calls its continuation.
    /// </summary>
    protected void CreateNewWorld(IdType type, string id, Action<DLSession, Action> linkFacebook = null)
    {
        var loader = new JSONLoader(Use<IConfig>().Factory);
        var task = new AuthLoaderTask(loader, id, Container);
        task.CreateWorldRequest(type == IdType.FACEBOOK);
        task.OnComplete += t =>
        {
            var authTask = t as AuthLoaderTask;
            if (authTask == null)
                throw new Exception("t must be AuthLoaderTask in SessionReceiver");

            authTask.OnCancel -= OnCancel;

            var messageResolver = new ServerMessageResolver();
            messageResolver.ResolveMessage(task.Loader.Data, (b) =>
            {
                var worldId = task.Loader.Data.GetProperty("uid").AsString;
                var authKey = task.Loader.Data.GetProperty("key").AsString;

                _keyStorage[type] = new DLSession(id, authKey, worldId, type);
                _keyStorage.LastId = _keyStorage[type].Id;

                if (linkFacebook != null)
                {
                    linkFacebook(_keyStorage[type], () =>
                    {
                        CallReceived(_keyStorage[type]);
                    });
                }
                else
                {
                    CallReceived(_keyStorage[type]);
                }
            });
        };
        task.OnCancel += OnCancel;
        task.Start();

        // Runs right after the request starts, before any response arrives.
        PlayerPreferences.Reset(Use<IConfig>());
    }

    public override void OnCancel(ATask task)
    {
        var authLoaderTask = task as AuthLoaderTask;
        if (authLoaderTask == null)
            throw new Exception("task must be AuthLoaderTask in SessionReceiver");

        authLoaderTask.OnCancel -= OnCancel;
        // Trace: the first cancel makes the count 1 and retries after 1.0, and the second retries
        // after 2.0. The third logs and reports the error. Later cancels do nothing until a
        // completed fetch or copy, or Uninit, resets the count.
        _currentConnectionErrorCnt++;
		if (_currentConnectionErrorCnt < MAX_FAIL_COUNT)
			CoroutineDispatcher.Instance.InvokeMethod(this, RertyRequest, _errorTimes[_currentConnectionErrorCnt]);
		else if (_currentConnectionErrorCnt == MAX_FAIL_COUNT && _onServerError != null)
		{
			DebugLogs.D.LogException("Sessions", new InvalidOperationException("GetHybrid - Server connection error. Please restart the game."));
			_onServerError("criticalErrorMessage");
		}
    }

    protected void InvokeApplicationNeedReload()
    {
        Use<ISceneUpdater>().ReloadApp(ReloadResaon.BySessionReceiver, true);
    }

    protected virtual void InitialGCHandler(bool authResult, string userId, string userName = null)
    {
        if (authResult)
        {
            GcConnected();
        }
        else
        {
            GcDoesntConnected();
        }
    }

    protected void GcConnected()
    {
        // The cached Game Center session belongs to the signed-in user. If it was also the last
        // one played, it is reused directly; otherwise an existing device session forces a choice
        // between the two worlds.
        if (_keyStorage[IdType.GAME_CENTER].Id == SocialManager.Instance.LocalUser.SocialId)
        {
            if (SocialManager.Instance.LocalUser.SocialId == _keyStorage.LastId)
            {
                DebugLogs.D.Log("Social", "last ID = social ID");
                _keyStorage.LastId = _keyStorage[IdType.GAME_CENTER].Id;
                CallReceived(_keyStorage[IdType.GAME_CENTER]);
            }
            else
            {
                DebugLogs.D.Log("Social", "last ID != social ID");
                if (!string.IsNullOrEmpty(_keyStorage[IdType.DEVICE_ID].SessionId))
                {
                    DebugLogs.D.Log("Social", "select world");
                    // The base dialog is empty, so a subclass must override it for a session to be
                    // delivered on this path.
                    ShowWorldSelectionDialog();
                }
                else
                {
					DebugLogs.D.Log("Social", "no device id session - loaded IdType.GAME_CENTER from cache");
                    _keyStorage.LastId = _keyStorage[IdType.GAME_CENTER].Id;
                    CallReceived(_keyStorage[IdType.GAME_CENTER]);
                }
            }
        }
        else
        {
            // A different or new Game Center user: the stored Facebook link is dropped and the
            // world for this id is fetched from the server.
            _keyStorage[IdType.FACEBOOK] = default(DLSession);
            GetAuthorizationData(IdType.GAME_CENTER, SocialManager.Instance.LocalUser.SocialId);
        }
    }

    protected void GcDoesntConnected()
    {
        // Without a login, LastId picks the cached session. With no LastId a new device world is
        // made under a fresh GUID, and a LastId matching neither cached id delivers nothing.
        if (string.IsNullOrEmpty(_keyStorage.LastId))
        {
            DebugLogs.D.Log("Social", "try create new");
            CreateNewWorld(IdType.DEVICE_ID, Guid.NewGuid().ToString());
        }
        else if (_keyStorage[IdType.DEVICE_ID].Id == _keyStorage.LastId)
        {
            DebugLogs.D.Log("Social", "Social network not connected, loaded from prefs: IdType.DEVICE_ID");
            CallReceived(_keyStorage[IdType.DEVICE_ID]);
        }
        else if (_keyStorage[IdType.GAME_CENTER].Id == _keyStorage.LastId)
        {
            DebugLogs.D.Log("Social", "Social network not connected, loaded from prefs: IdType.GAME_CENTER");
            CallReceived(_keyStorage[IdType.GAME_CENTER]);
        }
    }

    protected virtual void ShowWorldSelectionDialog()
    {
        
    }

    protected virtual void GetAuthorizationData(IdType type, string id)
    {
        // Two separate ifs: only DEVICE_ID and GAME_CENTER are handled, and any other type does
        // nothing.
        if (type == IdType.DEVICE_ID)
        {
            DebugLogs.D.Log("Social", "try create new world for Device");
            CreateNewWorld(type, id);
        }

        if (type == IdType.GAME_CENTER)
        {
            DebugLogs.D.Log("Social", "we are in GC");
            var loader = new JSONLoader(Use<IConfig>().Factory);
            var task = new AuthLoaderTask(loader, SocialManager.Instance.LocalUser.SocialId, Container);
            task.GetHybridRequest();
            task.OnComplete += t =>
            {
                // A completed fetch ends a failure streak, so later cancels count from 1 again.
                _currentConnectionErrorCnt = 0;
                var isEmptyWorld = false;
                // The server answers with the literal text null when no world is bound to this id
                // yet.
                if (loader.RawData == "null")
                {
                    DebugLogs.D.Log("Social", "is empty world");
                    isEmptyWorld = true;
                }

                if (isEmptyWorld)
                {
                    HandleAuthWithEmptyWorld(type, id);
                }
                else
                {
					if (loader.Data.HasProperty("error_code") && loader.Data.GetProperty("error_code").AsString == "auth_failed")
					{
						DebugLogs.D.LogWarning("Social", "Authorisation Error. Check your account details and restart the game");
						UserEventLog.LogEvent(UserEventType.error, null, new string[2] {"Auth failed", "Auth failed"});
						Locator.Updater.ShowErrorDialog("wrong_link_key_error", null, ServerError.SERVER_REQUEST_FAILED, Locator.Updater.ErrorDialogOkPressedHandler);
						// Returns without CallReceived, so the session flow stops at the error
						// dialog.
						return;
					}
                    var worldId = loader.Data.GetProperty("uid").AsString;
                    var authKey = loader.Data.GetProperty("key").AsString;

                    _keyStorage[type] = new DLSession(id, authKey, worldId, type);
                    _keyStorage.LastId = _keyStorage[type].Id;
					
					// If a device world is also present, the player chooses which world to keep;
					// otherwise the fetched world is used.
					if (!string.IsNullOrEmpty(_keyStorage[IdType.DEVICE_ID].SessionId))
						ShowWorldSelectionDialog();
					else
				        CallReceived(_keyStorage[type]);
                }
            };
            task.OnCancel += OnCancel;
            task.Start();
        }
    }

	/// <summary>
	/// If a device world is present, its links are queried with player_info under the device
	/// session's credentials before deciding. type and id wait in fields for the asynchronous
	/// reply.
	/// </summary>
	protected virtual void HandleAuthWithEmptyWorld(IdType type, string id)
	{
		var session = _keyStorage[IdType.DEVICE_ID];
		if (!string.IsNullOrEmpty(session.SessionId))
		{
			_emptyType = type;
			_emptyId = id;
			Use<IServiceExecutor>().OnPlayerInfoReceived += PlayerInfoReceived;
			Container.Use<IConfig>().SetAuthorizationInfo(_keyStorage[IdType.DEVICE_ID].SessionId, _keyStorage[IdType.DEVICE_ID].AuthKey);
			Use<IServiceExecutor>().Execute("player_info",
				new Dictionary<string, object> {{"users", new List<string> {_keyStorage[IdType.DEVICE_ID].SessionId}}, {"links", true}});
		}
		else
		{
			CreateNewWorld(type, SocialManager.Instance.LocalUser.SocialId);
		}
	}
	
	protected void PlayerInfoReceived(AJSValue response)
	{
		Use<IServiceExecutor>().OnPlayerInfoReceived -= PlayerInfoReceived;
		var sid = _keyStorage[IdType.DEVICE_ID].SessionId;
		if (response.HasProperty(sid) && response[sid].HasProperty("links"))
		{
			// If the device world already has a link under the local user's social code, a new
			// world is made for the social id. Otherwise the device world is copied to the empty
			// type.
			if (response[sid]["links"].HasProperty(SocialManager.Instance.LocalUser.SocialCode.ToString()))
			{
				CreateNewWorld(_emptyType, SocialManager.Instance.LocalUser.SocialId);
			}
			else
			{
				CopyWorld(IdType.DEVICE_ID, _emptyType, _emptyId);
			}
		}
		else
		{
			CopyWorld(IdType.DEVICE_ID, _emptyType, _emptyId);
		}
	}

    /// <summary>
    /// Binds the typeFrom world to id on the server and then moves the session: the new typeTo
    /// entry reuses the source key and world id, and the source entry is cleared.
    /// </summary>
    protected virtual void CopyWorld(IdType typeFrom , IdType typeTo,string id)
    {
        var loader = new JSONLoader(Use<IConfig>().Factory);
        var task = new AuthLoaderTask(loader, id, Container);
        task.SetHybridRequest(_keyStorage[typeFrom].SessionId, _keyStorage[typeFrom].AuthKey,
                              false);
        task.OnComplete += t =>
        {
            _currentConnectionErrorCnt = 0;
            // Must read the source entry before the next line clears it.
            _keyStorage[typeTo] = new DLSession(id, _keyStorage[typeFrom].AuthKey, _keyStorage[typeFrom].SessionId, typeTo);
            _keyStorage[typeFrom] = default(DLSession);
            _keyStorage.LastId = _keyStorage[typeTo].Id;
            CallReceived(_keyStorage[typeTo]);
        };
        task.OnCancel += OnCancel;
        task.Start();
    }
}
