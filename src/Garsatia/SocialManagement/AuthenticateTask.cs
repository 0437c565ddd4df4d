/*
 * Runs one platform authenticator as a queued async task. Start calls Init, attaches handlers to
 * the four authenticator events, then starts authentication. Each path ends in Clear, which
 * detaches them and disposes the authenticator. Completion saves the current id and signals the
 * task's owner, while a reload request tears down without completing.
 */
namespace Garsatia.SocialManagement
{
    using System;

    public class AuthenticateTask : AAsyncTask
    {
        private ISocialPlatformAuthenticator _authenticator;
        private IServiceContainer _container;
        private IdStorage _keyStorage;
        private bool _skipAuth;

        public AuthenticateTask(Type authenticatorType, IdStorage keyStorage, IServiceContainer container, bool skipAuth)
        {
            // Arguments are passed positionally, so the authenticator type needs a public
            // constructor taking exactly an IdStorage and an IServiceContainer, or CreateInstance
            // throws.
            this._authenticator = (ISocialPlatformAuthenticator) Activator.CreateInstance(authenticatorType, new object[] { keyStorage, container });
            this._container = container;
            this._keyStorage = keyStorage;
            this._skipAuth = skipAuth;
        }

        private void CallApplicationNeedReload()
        {
            DebugLogs.D.LogWarning("Social", "AuthenticateTask | CallApplicationNeedReload", new object[0]);
            // Detaches and disposes before the reload; this path does not call CallComplete.
            this.Clear();
            this._container.Use<ISceneUpdater>().ReloadApp(ReloadResaon.BySessionReceiver, true, new string[0]);
        }

        private void CallRelinkFacebookDialog(DLSession session)
        {
            DebugLogs.D.LogWarning("Social", "AuthenticateTask | CallRelinkDialog", new object[0]);
            string message = Locale.Instance.GetString("facebook_relink_message");
            string textYes = Locale.Instance.GetString("continue_play_text");
            string noButtonText = Locale.Instance.GetString("cancel_button");
            string title = Locale.Instance.GetString("conflict_text");
            // The callback runs when the player answers: continue hands off to the Facebook
            // authenticator to link the account, cancel logs out of Facebook and completes.
            this._container.Use<INativeDialogManager>().ActionListener.ShowYesNoDialog(title, message, textYes, noButtonText, delegate (bool isContinue) {
                DebugLogs.D.Log("Social", "RelinkFacebookDialog = " + (isContinue ? "continue" : "cancel"), new object[0]);
                if (isContinue)
                {
                    DebugLogs.D.Log("Social", "SocialNetworkAuthenticateManager | CallRelinkDialog    id:" + session.Id + ", type:" + session.SocialType, new object[0]);
                    (this._authenticator as FacebookPlatformAuthenticator).LinkFacebookToAccount();
                }
                else
                {
                    this._container.Use<ISocialUser>().LogoutFacebook();
                    this.CompleteAuthentication();
                }
            });
        }

        private void CallShowWorldSelectionDialog(string message)
        {
            DebugLogs.D.LogWarning("Social", "AuthenticateTask | CallShowWorldSelectionDialog", new object[0]);
            string textYes = Locale.Instance.GetString("continue_play_text");
            string noButtonText = Locale.Instance.GetString("cancel_button");
            string title = Locale.Instance.GetString("conflict_text");
            this._container.Use<INativeDialogManager>().ActionListener.ShowYesNoDialog(title, message, textYes, noButtonText, delegate (bool isContinue) {
                DebugLogs.D.Log("Social", "WorldSelectionDialog = " + (isContinue ? "continue" : "cancel"), new object[0]);
                if (isContinue)
                {
                    // Continuing makes the Game Center world the last id, then blanks the device
                    // session. A default DLSession has a null SessionId, so Save no longer writes
                    // that entry.
                    this._keyStorage.LastId = this._keyStorage[IdType.GAME_CENTER].Id;
                    this._keyStorage[IdType.DEVICE_ID] = new DLSession();
                }
                else
                {
                    // Cancelling keeps the device world: its id becomes LastId and the Game Center
                    // session stays stored.
                    this._keyStorage.LastId = this._keyStorage[IdType.DEVICE_ID].Id;
                }
                this.CompleteAuthentication();
            });
        }

        /// <summary>
        /// Removes the four handlers Start added; delegates built from the same method and target
        /// compare equal, so the removals match. Removing an unattached handler does nothing, so a
        /// repeat call from Stop only disposes again.
        /// </summary>
        private void Clear()
        {
            this._authenticator.OnApplicationNeedReload -= new Action(this.CallApplicationNeedReload);
            this._authenticator.OnShowWorldSelectionDialog -= new Action<string>(this.CallShowWorldSelectionDialog);
            this._authenticator.OnComplete -= new Action(this.CompleteAuthentication);
            this._authenticator.OnRelinkFacebook -= new Action<DLSession>(this.CallRelinkFacebookDialog);
            this._authenticator.Dispose();
        }

        /// <summary>
        /// Shared end for OnComplete and both dialogs: it detaches first so no later authenticator
        /// event reaches this task, then saves the current id and reports completion.
        /// </summary>
        private void CompleteAuthentication()
        {
            DebugLogs.D.Log("Social", "CompliteAuthentication. LastId=" + this._keyStorage.LastId, new object[0]);
            this.Clear();
            this._container.Use<ISocialUser>().SaveCurrentId();
            base.CallComplete();
        }

        public override void Start()
        {
            base.Start();
            // Init runs before the handlers are attached, so an event raised inside Init does not
            // reach this task.
            this._authenticator.Init();
            this._authenticator.OnApplicationNeedReload += new Action(this.CallApplicationNeedReload);
            this._authenticator.OnShowWorldSelectionDialog += new Action<string>(this.CallShowWorldSelectionDialog);
            this._authenticator.OnComplete += new Action(this.CompleteAuthentication);
            this._authenticator.OnRelinkFacebook += new Action<DLSession>(this.CallRelinkFacebookDialog);
            this._authenticator.AuthenticateInSocialNetwork(this._skipAuth);
        }

        /// <summary>
        /// Detaches and disposes without reporting completion.
        /// </summary>
        public override void Stop()
        {
            this.Clear();
        }

        public override int Priority =>
            0;
    }
}
