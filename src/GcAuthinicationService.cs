/*
 * Toggles the platform login for Game Center, Google, Amazon or MSA. When not logged in, it logs
 * in and reloads the app, except on iOS where it opens the Game Center players page. When logged
 * in, Amazon and Wp ask for confirmation and then log out and reload. Other platforms open the
 * Game Center home page. The confirmation dialog is held in a field only while its handlers are
 * attached.
 */
using Garsatia.Core.Config;
using Garsatia.SocialManagement;

public class GcAuthinicationService : ServiceBase, IGcAuthinicateionService
{
    const string FAIL_MESSAGE_NAME = "internetConnectionLostMessage";

    DialogYesNoMediator _logoutDialog;
    
    public GcAuthinicationService() { }

    public void Authinicate()
    {
        if (Use<ISocialUser>().AuthenticatedInGameCenter)
        {
            TryExitGC();
        }
        else
        {
            TryAuthGC();
        }
    }

    protected override void OnDispose()
    {
        base.OnDispose();

        DestroyDialog();
    }

    void TryAuthGC()
    {
        // Non-iOS platforms log in directly and reload only on success; iOS hands the user to the
        // Game Center players page.
        if (Container.Use<IConfig>().PlatformId != RunPlatform.iOS)
        {
            Use<ISocialUser>().AuthenticateInGameCenter((bool _b) => {
                if (_b)
                {
                    Locator.Updater.ReloadApp(ReloadResaon.GCConnectedFromFriendsGUI);
                }
            });
        }
        else
        {
            Use<ISocialReportManager>().OpenGameCenterPlayersPage();
        }
    }

    void TryExitGC()
    {
        // Only Amazon and Wp can log out from inside the game; every other platform goes to the
        // Game Center home page.
        if (Use<IConfig>().PlatformId == RunPlatform.Amazon)
        {
            ShowLogoutDialog(Locale.Instance.GetString("logout_warning_amazon"));
        }
		else if (Use<IConfig>().PlatformId == RunPlatform.Wp)
		{
			ShowLogoutDialog(Locale.Instance.GetString("logout_warning_msa"));
		}
        else
        {
            Use<ISocialReportManager>().OpenGameCenterHomePage();
        }
    }

    void ShowLogoutDialog(string warningString)
    {
        _logoutDialog = GuiManager.I.ShowDialog<DialogYesNoMediator>();
        _logoutDialog.InitYesNo(string.Empty, warningString, "yes", "no");
        // Both handlers are removed in DestroyDialog, which runs on confirm, on cancel and on
        // service disposal, so no handler stays attached to an old dialog.
        _logoutDialog.OnConfirm += OnLogoutConfirm;
        _logoutDialog.OnCancel += OnLogoutCancel; 
    }

    void OnLogoutCancel()
    {
        DestroyDialog();
    }

    void DestroyDialog()
    {
        // Does nothing when no dialog is held, so it can be called more than once.
        if (_logoutDialog == null)
            return;

        _logoutDialog.OnCancel -= OnLogoutCancel;
        _logoutDialog.OnConfirm -= OnLogoutConfirm;

        // Only detaches the handlers and drops the reference; it does not close the dialog.
        _logoutDialog = null;
    }

    void OnLogoutConfirm(bool flag)
    {
        DestroyDialog();

        // Success reloads the app with the AmazonLogOut reason on every platform that reaches this
        // point; failure shows the connection-lost message.
        Use<ISocialUser>().LogoutGC((value) => { 
            if (value)
                Locator.Updater.ReloadApp(ReloadResaon.AmazonLogOut);
            else
                ShowErrorWindow();
        });
    }

    private void ShowErrorWindow()
    {
        var dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>();
        dialog.InitOK(string.Empty, Locale.Instance.GetString(FAIL_MESSAGE_NAME), "close", false);
    }
}
