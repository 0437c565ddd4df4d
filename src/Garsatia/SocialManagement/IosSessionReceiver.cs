/*
 * Picks the player's world session on iOS from the Game Center login, using its own copies of the
 * login handling, world selection, fetch and copy steps of CommonSessionReceiver.
 * CreateHybridSession either starts a Game Center login, whose result comes back through
 * GameCenterLoginHandler, or goes straight to the unauthenticated path. The first result after a
 * request goes to InitialGCHandler, which picks or creates a session; later results go to
 * CommonGCHandler, which only decides whether to reload the app. The helpers are declared without
 * override, so calls made from this class reach them while calls inside CommonSessionReceiver
 * still reach the base versions.
 */
using Garsatia.SocialManagement;
using System;

namespace Garsatia.SocialManagement
{
    public class IosSessionReceiver : CommonSessionReceiver
    {
        /// <summary>
        /// Set while the first login result after CreateHybridSession is still awaited.
        /// </summary>
        private bool _initialLoginRequested;
        /// <summary>
        /// Results are ignored until CreateHybridSession has been called at least once.
        /// </summary>
        private bool _hybridRequested;
        public IosSessionReceiver(IdStorage keyStorage, Action<string> onServerError, NativeDialogManager dialogManager, IServiceContainer container)
            : base(keyStorage, onServerError, container, dialogManager)
        { }

        public override void Uninit()
        {
            base.Uninit();
            _initialLoginRequested = false;
        }

        /// <summary>
        /// Entry point for login results, called from outside this class; a result is dropped after
        /// Uninit or before any request.
        /// </summary>
        public void GameCenterLoginHandler(bool authResult)
        {
            DebugLogs.D.Log("Social", "GameCenter login handler in IosSessionReceiver invoked");
            if (!_initialized)
            {
                DebugLogs.D.Log("Social", "This receiver is deinitialized");
                return;
            }

            if (!_hybridRequested)
                return;

            if (_initialLoginRequested)
            {
                _initialLoginRequested = false;
                // Cleared before handling, so any later result goes to CommonGCHandler.
                InitialGCHandler(authResult);
            }
            else
            {
                CommonGCHandler(authResult);
            }
        }

        public override void CreateHybridSession(bool skipAuthentication)
        {
            _hybridRequested = true;
            if (PlayerPreferences.PlayerDontWantToAuthenticateInGC || skipAuthentication)
            {
                // A stored refusal is used up here, so the next request tries to log in again.
                PlayerPreferences.PlayerDontWantToAuthenticateInGC = false;
                InitialGCHandler(false);
            }
            else
            {
                _initialLoginRequested = true;
                // The result is passed to GameCenterCallbackReceiver.GameCenterLoginHandler, not
                // to this instance's handler.
                Use<ISessionType>().LocalUser.AuthenticateInGameCenter(GameCenterCallbackReceiver.GameCenterLoginHandler);
            }
        }

        private void CommonGCHandler(bool authResult)
        {
            DebugLogs.D.Log("Social", "Common GC callback");

            if (authResult)
            {
                DebugLogs.D.Log("Social", "mKeyStorage[IdType.GAME_CENTER].Id:" + _keyStorage[IdType.GAME_CENTER].Id + "\nSocial.localUser.id:" + UnityEngine.Social.localUser.id);

                // A later login under a different id than the cached Game Center session reloads
                // the app. A login under the same id reloads only if the player was not
                // authenticated before the pause.
                if (_keyStorage[IdType.GAME_CENTER].Id != UnityEngine.Social.localUser.id)
                {
                    DebugLogs.D.Log("Social", "User relogged with new GC ID - reloading app");
                    InvokeApplicationNeedReload();
                }
                else if (!PlayerPreferences.WasAuthenticatedBeforePause)
                {
                    DebugLogs.D.Log("Social", "User logged with last GC ID - reloading app");
                    InvokeApplicationNeedReload();
                }
            }
            else
            {
                DebugLogs.D.Log("Social", "not authenticated");
                // Losing a login held before the pause records a refusal, so after the reload
                // CreateHybridSession skips Game Center and takes the unauthenticated path.
                if (PlayerPreferences.WasAuthenticatedBeforePause && !Use<ISessionType>().LocalUser.AuthenticatedInGameCenter)
                {
                    DebugLogs.D.Log("Social", "was authenticated before - reloading");
                    PlayerPreferences.PlayerDontWantToAuthenticateInGC = true;
                    PlayerPreferences.WasAuthenticatedBeforePause = false;
                    InvokeApplicationNeedReload();
                }
            }
        }

        /// <summary>
        /// An overload, not an override of the base three-argument InitialGCHandler; only this
        /// class calls it.
        /// </summary>
        private void InitialGCHandler(bool authResult)
        {
            DebugLogs.D.Log("Social",
    authResult ? string.Format("Authenticated as {0} (id = {1})", UnityEngine.Social.localUser.userName, UnityEngine.Social.localUser.id)
                : string.Format("Not authenticated (id = {0}), loading local map", UnityEngine.Social.localUser.id));

            if (authResult)
            {
                GcConnected();
            }
            else
            {
                GcDoesntConnected();
            }
        }

        #region Overrides

        /// <summary>
        /// Makes the same decisions as the base GcConnected, but reaches this class's own dialog
        /// and fetch.
        /// </summary>
        protected void GcConnected()
        {
            if (_keyStorage[IdType.GAME_CENTER].Id == Use<ISessionType>().LocalUser.SocialId)
            {
                if (Use<ISessionType>().LocalUser.SocialId == _keyStorage.LastId)
                {
                    _keyStorage.LastId = _keyStorage[IdType.GAME_CENTER].Id;
                    CallReceived(_keyStorage[IdType.GAME_CENTER]);
                }
                else
                {
                    if (!string.IsNullOrEmpty(_keyStorage[IdType.DEVICE_ID].SessionId))
                    {
                        ShowWorldSelectionDialog();
                    }
                    else
                    {
                        _keyStorage.LastId = _keyStorage[IdType.GAME_CENTER].Id;
                        CallReceived(_keyStorage[IdType.GAME_CENTER]);
                    }
                }
            }
            else
            {
                // A new Game Center user: the stored Facebook link is dropped and the world for
                // this id is fetched.
                _keyStorage[IdType.FACEBOOK] = default(DLSession);
                GetAuthorizationData(IdType.GAME_CENTER, Use<ISessionType>().LocalUser.SocialId);
            }
        }

        protected void GcDoesntConnected()
        {
            // If LastId matches neither cached id, nothing is delivered.
            if (string.IsNullOrEmpty(_keyStorage.LastId))
            {
                DebugLogs.D.Log("Social", "try create new");
                CreateNewWorld(IdType.DEVICE_ID, Guid.NewGuid().ToString());
            }
            else if (_keyStorage[IdType.DEVICE_ID].Id == _keyStorage.LastId)
            {
                CallReceived(_keyStorage[IdType.DEVICE_ID]);
            }
            else if (_keyStorage[IdType.GAME_CENTER].Id == _keyStorage.LastId)
            {
                CallReceived(_keyStorage[IdType.GAME_CENTER]);
            }
        }

        protected void ShowWorldSelectionDialog()
        {
            string message = Locale.Instance.GetString("new_world");
            string yesCaption = Locale.Instance.GetString("continue_play_text");
            string noCaption = Locale.Instance.GetString("cancel_button");
            string title = Locale.Instance.GetString("conflict_text");

            Locator.DialogManager.ActionListener.ShowYesNoDialog(title, message, noCaption, yesCaption, _b =>
            {
                // true keeps the device world; false keeps the Game Center world and clears the
                // stored device session.
                if (_b)
                {
                    _keyStorage.LastId = _keyStorage[IdType.DEVICE_ID].Id;
                    CallReceived(_keyStorage[IdType.DEVICE_ID]);
                }
                else
                {
                    _keyStorage.LastId = _keyStorage[IdType.GAME_CENTER].Id;
                    _keyStorage[IdType.DEVICE_ID] = default(DLSession);
                    CallReceived(_keyStorage[IdType.GAME_CENTER]);
                }

            });
        }

        /// <summary>
        /// Unlike the base, an empty Game Center world is filled directly. An existing device world
        /// is copied to Game Center without asking the server about its links; otherwise a new Game
        /// Center world is made.
        /// </summary>
        protected void GetAuthorizationData(IdType type, string id)
        {
            if (type == IdType.DEVICE_ID)
            {
                DebugLogs.D.Log("Social", "try create new world for Device");
                CreateNewWorld(type, id);
            }

            if (type == IdType.GAME_CENTER)
            {
                DebugLogs.D.Log("Social", "we are in GC");
                var loader = new JSONLoader(Use<IConfig>().Factory);
                var task = new AuthLoaderTask(loader, Use<ISessionType>().LocalUser.SocialId, Container);
                task.GetHybridRequest();
                task.OnComplete += t =>
                {
                    var isEmptyWorld = false;
                    // A literal null reply means no world is bound to this Game Center id yet.
                    if (loader.RawData == "null")
                    {
                        DebugLogs.D.Log("Social", "is empty world");
                        isEmptyWorld = true;
                    }

                    if (isEmptyWorld)
                    {
                        if (!string.IsNullOrEmpty(_keyStorage[IdType.DEVICE_ID].SessionId))
                            CopyWorld(IdType.DEVICE_ID, IdType.GAME_CENTER, id);
                        else
                            CreateNewWorld(type, Use<ISessionType>().LocalUser.SocialId);
                    }
                    else
                    {
                        if (loader.Data.HasProperty("error_code") && loader.Data.GetProperty("error_code").AsString == "auth_failed")
                        {
                            DebugLogs.D.LogWarning("Social", "Authorisation Error. Check your account details and restart the game");
                            UserEventLog.LogEvent(UserEventType.error, null, new string[2] {"Auth failed", "Auth failed"});
                            Locator.Updater.ShowErrorDialog("wrong_link_key_error", null, ServerError.SERVER_REQUEST_FAILED, Locator.Updater.ErrorDialogOkPressedHandler);
                            // As in the base class, no session is delivered after this error.
                            return;
                        }
                        var worldId = loader.Data.GetProperty("uid").AsString;
                        var authKey = loader.Data.GetProperty("key").AsString;

                        _keyStorage[type] = new DLSession(id, authKey, worldId, type);
                        _keyStorage.LastId = _keyStorage[type].Id;
                        
                        // If a device world is also present, the player picks which one to keep.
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
        /// Binds the source world to id on the server and moves its key and world id to the typeTo
        /// entry, then clears the source; the source must be read before it is cleared.
        /// </summary>
        protected void CopyWorld(IdType typeFrom, IdType typeTo, string id)
        {
            var loader = new JSONLoader(Use<IConfig>().Factory);
            var task = new AuthLoaderTask(loader, id, Container);
            task.SetHybridRequest(_keyStorage[typeFrom].SessionId, _keyStorage[typeFrom].AuthKey, false);
            task.OnComplete += t =>
            {
                _keyStorage[typeTo] = new DLSession(id, _keyStorage[typeFrom].AuthKey, _keyStorage[typeFrom].SessionId, typeTo);
                _keyStorage[typeFrom] = default(DLSession);

                _keyStorage.LastId = _keyStorage[typeTo].Id;
                CallReceived(_keyStorage[typeTo]);
            };
            // Cancels go to OnCopyWorldCancel instead of straight to the shared retry counting.
            task.OnCancel += OnCopyWorldCancel;
            task.Start();
        }

        private void OnCopyWorldCancel(ATask task)
        {
            task.OnCancel -= OnCopyWorldCancel;
            var aTask = task as AuthLoaderTask;
            // Any non-empty loader error message leads to a fresh Game Center world; other cancels
            // go to the base handling.
            var isMerge = aTask != null && !string.IsNullOrEmpty(aTask.Loader.ErrorMessage);
            if (isMerge)
            {
                DebugLogs.D.Log("Social", "Error copying world to GC acccount: world already bound to another GC account. Trying to create new world.");
                CreateNewWorld(IdType.GAME_CENTER, Use<ISessionType>().LocalUser.SocialId);
            }
            else
            {
                // base.OnCancel counts the failure and, under the limit, schedules the base
                // RertyRequest, which reports the critical error because this class does not
                // override it. A task that is not an AuthLoaderTask makes it throw.
                base.OnCancel(task);
            }
        }

        #endregion
    }
}
