/*
 * Picks the player's world session on Android from the result of the platform game-service login,
 * using the shared flow in CommonSessionReceiver. CreateHybridSession sets _socialRequested. The
 * login callback uses that flag to tell the first result, which goes through InitialGCHandler,
 * from any later result, which may reload the app. GetAuthorizationData and CopyWorld record their
 * arguments so that RertyRequest, scheduled by the base cancel handling, can replay the last
 * request.
 */
using System;
using UnityEngine;

public class AndroidSessionReceiver : CommonSessionReceiver
{
    private string _id;
    private IdType _typeFrom = IdType.NONE;
    private IdType _typeTo = IdType.NONE;
    /// <summary>
    /// True from CreateHybridSession until InitialGCHandler has finished; the login callback reads
    /// it to route its result.
    /// </summary>
    protected bool _socialRequested = false;

    public AndroidSessionReceiver(IdStorage keyStorage, Action<string> onServerError, NativeDialogManager dialogManager, IServiceContainer container) : base(keyStorage, onServerError, container, dialogManager)
    {}

    public override void CreateHybridSession(bool skipAuthentication)
    {
        _socialRequested = true;
        // Skipping authentication, like a stored refusal below, is handled as a failed login, so
        // the base picks a device session or a cached one.
        if (skipAuthentication)
        {
            InitialGCHandler(false, SocialManager.Instance.LocalUser.id, string.Empty);
            return;
        }

        if (PlayerPreferences.PlayerDontWantToAuthenticateInGC)
        {
            // The stored refusal is used once: it is cleared here, so the next CreateHybridSession
            // call tries to log in again.
            PlayerPreferences.PlayerDontWantToAuthenticateInGC = false;
            InitialGCHandler(false, SocialManager.Instance.LocalUser.id, string.Empty);
            return;
        }
        
        SocialManager.Instance.LocalUser.AuthenticateInGameCenter((_result) =>
        {
            // After Uninit this receiver must not deliver sessions, so a late callback is dropped.
            if (!_initialized)
                return;

            if (!_socialRequested)
            {
                FirstTimeAuthenticated(_result);
                return;
            }
            
            InitialGCHandler(_result, SocialManager.Instance.LocalUser.id, string.Empty);
        });  
        
    }

    /// <summary>
    /// Handles a login result that arrives after the first one has been handled. A login under a
    /// different id than the stored GAME_CENTER session reloads the app. A lost login that existed
    /// before the pause also reloads it.
    /// </summary>
    protected void FirstTimeAuthenticated(bool authResult)
    {
        if (authResult)
        {
            DebugLogs.D.Log("Social", "mKeyStorage[IdType.GAME_CENTER].Id:" + _keyStorage[IdType.GAME_CENTER].Id + " " + "SocialManager.Instance.LocalUser.id:" + SocialManager.Instance.LocalUser.id);

            if (_keyStorage[IdType.GAME_CENTER].Id != SocialManager.Instance.LocalUser.id)
            {
                InvokeApplicationNeedReload();
            }
        }
        else
        {
            if (PlayerPreferences.WasAuthenticatedBeforePause && !SocialManager.Instance.LocalUser.AuthenticatedInGameCenter)
            {
                // Recording a refusal makes the CreateHybridSession after the reload skip the
                // login and take the unauthenticated path.
                PlayerPreferences.PlayerDontWantToAuthenticateInGC = true;
                PlayerPreferences.WasAuthenticatedBeforePause = false;
                InvokeApplicationNeedReload();
            }

        }
    }
    
    protected override void InitialGCHandler(bool authResult, string userId, string userName = null)
    {
        base.InitialGCHandler(authResult, userId, userName);
        _socialRequested = false;
    }

    #region Overrides

    protected override void ShowWorldSelectionDialog()
    {
        string message = Locale.Instance.GetString("new_world_google_game_services");
        string yesCaption = Locale.Instance.GetString("continue_play_text");
        string noCaption = Locale.Instance.GetString("cancel_button");
        string title = Locale.Instance.GetString("conflict_text");

        Locator.DialogManager.ActionListener.ShowYesNoDialog(title, message, noCaption, yesCaption,
            (_b) =>
            {
                if (!_initialized)
                    return;

                // false keeps the Game Center world and drops the stored device session; true
                // keeps the device session as it is.
                if (!_b)
                {
                    _keyStorage.LastId = _keyStorage[IdType.GAME_CENTER].Id;
                    _keyStorage[IdType.DEVICE_ID] = default(DLSession);
                    CallReceived(_keyStorage[IdType.GAME_CENTER]);
                }
                else
                {
                    _keyStorage.LastId = _keyStorage[IdType.DEVICE_ID].Id;
                    CallReceived(_keyStorage[IdType.DEVICE_ID]);
                }
            });
    }

    protected override void GetAuthorizationData(IdType type, string id)
    {
        // Recorded for RertyRequest; NONE in _typeFrom marks the last request as an authorization
        // fetch rather than a copy.
        _id = id;
        _typeTo = type;
        _typeFrom = IdType.NONE;
        base.GetAuthorizationData(type, id);
    }

    protected override void CopyWorld(IdType typeFrom , IdType typeTo,string id)
    {
        _id = id;
        _typeFrom = typeFrom;
        _typeTo = typeTo;
        base.CopyWorld(typeFrom, typeTo, id);
    }
    
    protected override void RertyRequest()
    {
        DebugLogs.D.LogWarning("Common", "RertyRequest from : " + _typeFrom + " to : " + _typeTo + " with id : " + _id);
        // Replays whichever request was recorded last, and that call records the same values
        // again.
        if (_typeFrom == IdType.NONE)
            GetAuthorizationData(_typeTo, _id);
        else
            CopyWorld(_typeFrom, _typeTo, _id);
    }

    #endregion
}
