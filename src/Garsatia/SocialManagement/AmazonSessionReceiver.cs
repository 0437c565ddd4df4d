/*
 * Adapts the Android session receiver's login flow. CreateHybridSession either falls back once to
 * the local user id after the player declined authentication, or runs a silent auth and then a
 * game-center style authentication whose result goes to FirstTimeAuthenticated or
 * InitialGCHandler. When two identities conflict, a yes/no dialog picks which stored session
 * becomes LastId and is passed to CallReceived.
 */
using Garsatia.SocialManagement;

namespace Garsatia.SocialManagement
{
public class AmazonSessionReceiver : AndroidSessionReceiver
{
    public AmazonSessionReceiver(IdStorage keyStorage, System.Action<string> onServerError, NativeDialogManager dialogManager, IServiceContainer services)
        : base(keyStorage, onServerError, dialogManager, services)
    {
    }

    public override void CreateHybridSession(bool skipAuthentication)
    {
        _socialRequested = true;
        // The opt-out flag is cleared here, so the fallback to the local user id happens only once
        // and the next call tries authentication again.
        if (PlayerPreferences.PlayerDontWantToAuthenticateInGC)
        {
            PlayerPreferences.PlayerDontWantToAuthenticateInGC = false;
            InitialGCHandler(false, Use<ISessionType>().LocalUser.id, string.Empty); //Just try to login with DeviceId.
        }
        else
        {
            Use<ISessionType>().LocalUser.SilentAuth();
            Use<ISessionType>().LocalUser.AuthenticateInGameCenter(_result =>
            {
                // The result is ignored while _initialized is false.
                if (!_initialized) return;
                if (_socialRequested == false) FirstTimeAuthenticated(_result);
                else InitialGCHandler(_result, Use<ISessionType>().LocalUser.id, string.Empty);
            });
        }
    }

    protected override void ShowWorldSelectionDialog()
    {
        string usernameChange = Locale.Instance.GetString("new_world_amazon");
        string yes = Locale.Instance.GetString("continue_play_text");
        string no = Locale.Instance.GetString("cancel_button");
        string message = Locale.Instance.GetString("conflict_text");

        Locator.DialogManager.ActionListener.ShowYesNoDialog(message, usernameChange, yes, no, (_b) =>
                                                             {
                                                                 if (!_initialized) return;
                                                                 if (_b)
                                                                 {
                                                                     // Choosing yes keeps the game-center session: its id
                                                                     // becomes LastId, and the device-id slot is replaced
                                                                     // by a fresh DLSession before that session is
                                                                     // reported.
                                                                     _keyStorage.LastId = _keyStorage[IdType.GAME_CENTER].Id;
                                                                     _keyStorage[IdType.DEVICE_ID] = new DLSession();
                                                                     CallReceived(_keyStorage[IdType.GAME_CENTER]);
                                                                 }
                                                                 else
                                                                 {
                                                                     // Choosing no keeps the device-id session and
                                                                     // reports it unchanged.
                                                                     _keyStorage.LastId = _keyStorage[IdType.DEVICE_ID].Id;
                                                                     CallReceived(_keyStorage[IdType.DEVICE_ID]);
                                                                 }
                                                             });
    }
}
}
