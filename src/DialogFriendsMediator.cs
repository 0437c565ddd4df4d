/*
 * Mediates the friends dialog. It wires the close, info, Facebook, invite, send-gift and platform
 * buttons to handlers. It subscribes to player-model gift events, and the matching unsubscribes
 * happen in OnDispose. Logins that succeed reload the app. A wait dialog is kept in a field so
 * that a failed login or an app pause can close it. Init is a separate step that checks Facebook
 * permissions, and it does nothing unless new permissions are required.
 */
using System.Collections.Generic;
using System.Linq;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

[PlatformSpecificView(
    RunPlatform.Develop |
    RunPlatform.Android | RunPlatform.iOS | RunPlatform.Amazon | RunPlatform.Wp,
    typeof(DialogFriendsMediator), "DialogFriends")]
public class DialogFriendsMediator : View<DialogFriendsViewModel>
{
	private const string FACEBOOK_FAN_PAGE = "facebook_fan_page";

	[SerializeField]
	private CounterWidget mGiftsLeftCounter = null;

	[SerializeField]
	private UIButton CloseButton = null;

	[SerializeField]
	private UIButton GameCenterButton = null;

	[SerializeField]
	private FriendsTabButton FriendsTabButton = null;

	[SerializeField]
	private FriendsTabButton ReceivedGiftTabButton = null;

	[SerializeField]
	private FriendsTabButton InvitesTabButton = null;
		
	[SerializeField]
	private CountButton FacebookButton = null;
		
	[SerializeField]
	private CountButton InviteFriendsButton = null;

	[SerializeField]
	private CountButton SendGiftsButton = null;

	[SerializeField]
	private CountButton AmazonButton = null;

	[SerializeField]
	private CountButton GpButton = null;

    [SerializeField]
    private CountButton GcButton = null;

	[SerializeField]
	private CountButton MsaButton = null;

	[SerializeField]
	private UIButton mInfoButton = null;

	[SerializeField]
	private ConnectedSNWidget ConnectedSN = null;

	[SerializeField]
	private CountWidget mGiftRequestWidget = null;

	[SerializeField]
	private FriendsTabGroup TabGroup = null;

	private DialogWaitMediator _waitDialog;

	public DialogFriendsMediator() { }

	/// <summary>
	/// Shows a blocking wait dialog while permissions are checked. If the permissions changed, the
	/// app reloads and the dialog is left open. Otherwise the dialog is closed.
	/// </summary>
	public void Init()
	{
		if (!ViewModel.FBRequerePermissions)
		{
			return;
		}
		DialogWaitMediator waitDialog = GuiManager.I.ShowDialog<DialogWaitMediator>();
		waitDialog.Init(string.Empty);

		ViewModel.FBCheckPermissions(delegate(ReloadResaon message, bool permissionChanged) {
			if(permissionChanged)
			{
				Locator.Updater.ReloadApp(ReloadResaon.FacebookNewPermission);
			}
			else
			{
				waitDialog.Close();
			}
		});
    }

    public override void OnCreate()
    {
		Events.Map(CloseButton.onClick, Close);
		Events.Map(mInfoButton.onClick, OnInfoButtonClick);
        Events.Map(FacebookButton.onClick, LogInOutFacebookButtonHandler);		
		Events.Map(SendGiftsButton.onClick, SendGiftButtonHandler);
		Events.Map(InviteFriendsButton.onClick, InviteFriendsButtonHandler);
		// All four platform buttons call the same service method, and it picks login or logout by
		// itself. Only the button activated in UpdateBottomSocialButtons is visible.
		Events.Map(AmazonButton.onClick, _container.Use<IGcAuthinicateionService>().Authinicate);
		Events.Map(GpButton.onClick, _container.Use<IGcAuthinicateionService>().Authinicate);
		Events.Map(GcButton.onClick, _container.Use<IGcAuthinicateionService>().Authinicate);
		Events.Map(MsaButton.onClick, _container.Use<IGcAuthinicateionService>().Authinicate);

        // These three subscriptions must match the removals in OnDispose, or the player model
        // keeps calling into this disposed view.
        DataCenter.PlayerModel.OnFreeGiftsChanged += UpdateRequestsCount;
		DataCenter.PlayerModel.OnReceivedGiftChanged += UpdateReceivedGiftsCount;
		DataCenter.PlayerModel.OnLastFreeGiftTimeChanged += UpdateRequestsCount;

		// Fills counters and labels once, because the events above only report later changes.
		UpdateRequestsCount();
		UpdateBottomSocialButtons();
		UpdateInviteButton();
		UpdateReceivedGiftsCount();

		InvitesTabButton.IsEnabled = true;
		ReceivedGiftTabButton.IsEnabled = true;

		TabGroup.Init();
	}

	public override ViewType ViewType
	{
		get
		{
			return ViewType.Dialog;
		}
	}

	public override void Close()
	{
		// Reports friend invites before the base close runs, so every close path goes through this
		// report.
		_container.Use<ISocialUser>().ReportFriendInvites();
		base.Close();
	}

    protected override void OnDispose()
    {
        base.OnDispose();
		TabGroup.Dispose();
        DataCenter.PlayerModel.OnFreeGiftsChanged -= UpdateRequestsCount;
		DataCenter.PlayerModel.OnReceivedGiftChanged -= UpdateReceivedGiftsCount;
		DataCenter.PlayerModel.OnLastFreeGiftTimeChanged -= UpdateRequestsCount;
    }

    private void LogInOutFacebookButtonHandler()
    {
        if (!_container.Use<ISocialUser>().AuthenticatedInFacebook)
        {
            LoginFacebook();
        }
        else
        {
            ShowFacebookLogoutDialog();
        }
    }

	#region Info Dialog

	private void OnInfoButtonClick()
	{
		GuiManager.I.ShowDialog<DialogHelperInfoMediator>(this).Init(
			"helper_dialog_friends_description", "invite_friends_1");
	}

	#endregion

	/// <summary>
	/// Decision tree. With friends and a gift allowed, it opens the gifts dialog. With friends but
	/// no gift allowed, it only hides the request badge. With no friends but a Facebook or Game
	/// Center login, it offers invites. With no login at all, it shows a connect hint, with Google
	/// Game Services wording when SocialCode is GGS.
	/// </summary>
	private void SendGiftButtonHandler()
	{
		if (_container.Use<ISocialUser>().Friends.Count != 0)
		{
			if (Locator.Def.GiftsDefinition.CanSendGift())
			{
				GuiManager.I.ShowDialog<DialogGiftsMediator>();
				// Subscribes to the dialog manager's close event so the request count refreshes
				// after the gifts dialog closes. The handler removes itself.
				GuiManager.I.Dialog.OnCloseGuiMediator += OnCloseGiftsWindow;
			}
			else
			{
				mGiftRequestWidget.Visible = false;
			}
		}
		else
		{
			if (_container.Use<ISocialUser>().AuthenticatedInFacebook || _container.Use<ISocialUser>().AuthenticatedInGameCenter)
			{
				ShowInviteFriendsDialog();
			}
			else
			{
				string text;
				if(_container.Use<ISocialUser>().SocialCode == SocialNetwork.GGS)
				{
					text = Locale.Instance.GetString("connect_gc_hint_google_game_services");
				}
				else
				{
					text = Locale.Instance.GetString("connect_gc_hint");
				}

				ShowConnectSocialDialog(text);
			}
		}
	}

	private void OnCloseGiftsWindow(IGuiMediatorManager source, IView dialog)
	{
		// Removing itself first keeps this a one-shot handler for each opened gifts dialog.
		GuiManager.I.Dialog.OnCloseGuiMediator -= OnCloseGiftsWindow;
		UpdateRequestsCount();
	}

    private void InviteFriendsButtonHandler()
    {
        // Stays null when the user can invite directly. Facebook logged in gives null. Without
        // Facebook, an Amazon SocialCode always gets the Amazon hint. Otherwise a Game Center
        // login gives null, and no login gives the GGS or generic hint.
        string connect_string = null;

        if (!_container.Use<ISocialUser>().AuthenticatedInFacebook)
        {
			if(_container.Use<ISocialUser>().SocialCode == SocialNetwork.AMAZON)
			{
				connect_string = Locale.Instance.GetString("invite_friends_hint_amazon");
			}
			else if(!_container.Use<ISocialUser>().AuthenticatedInGameCenter)
			{
				if(_container.Use<ISocialUser>().SocialCode == SocialNetwork.GGS)
				{
					connect_string = Locale.Instance.GetString("invite_friends_hint_google_game_services");
				}
				else
				{
                    connect_string = Locale.Instance.GetString("invite_friends_hint");
				}
			}
        }

        if (connect_string == null)
        {
            _container.Use<ISocialUser>().InviteFriends(null, false);
        }
        else
        {
			ShowConnectSocialDialog(connect_string);
        }
    }

	private void ShowInviteFriendsDialog()
	{
		string title = Locale.Instance.GetString("invite_friends_1");
		string message = Locale.Instance.GetString("send_gifts_hint");
		DialogYesNoMediator dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>();
		dialog.InitOK(title, message);
		// The dialog is initialised with OK only. Invites are sent only when the result is true.
		dialog.OnConfirm += (bool _result) => 
		{
			if (_result)
			{
				ISocialUser module = _container.Use<ISocialUser>();
				module.InviteFriends(null, false);
			}
		};
	}

    private void ShowConnectSocialDialog(string textMeassage)
    {
        string title = Locale.Instance.GetString("facebook_connect");
        string ok = Locale.Instance.GetString("facebook_connect");
        string cancel = Locale.Instance.GetString("close");

		DialogYesNoMediator dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>();
        dialog.InitYesNo(title, textMeassage, ok, cancel);
        
		// On confirm, the Amazon platform goes to Facebook login. Other platforms start a Game
		// Center login, but only when one is not already active, and reload the app on success.
		// The Updater null check guards the reload in case the Updater is gone when the callback
		// arrives.
		dialog.OnConfirm += (bool _result) => 
        {
            if (_result)
            {
                if (_container.Use<IConfig>().PlatformId == RunPlatform.Amazon)
                {
                    LoginFacebook();
                }
                else if (!_container.Use<ISocialUser>().AuthenticatedInGameCenter)
                {
                    _container.Use<ISocialUser>().AuthenticateInGameCenter((bool _b) => {
                        if (_b && Locator.Updater != null)
						{
                            Locator.Updater.ReloadApp(ReloadResaon.GCConnectedFromFriendsGUI);
                        }
                    });
                }
            }
        };
    }

    private void ShowFacebookLogoutDialog()
    {
        string title = Locale.Instance.GetString("conflict_text");
        string message = Locale.Instance.GetString("facebook_logout_warning");
        string yes = Locale.Instance.GetString("yes");
        string no = Locale.Instance.GetString("no");

		DialogYesNoMediator dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>();
        dialog.InitYesNo(title, message, yes, no);
        dialog.OnConfirm += (bool result) =>
        {
            // The dialog can outlive this view, so a confirm after disposal is ignored.
            if (IsDisposed)
            {
                return;
            }
            _container.Use<ISocialUser>().LogoutFacebook();
            FacebookButton.LabelText = Locale.Instance.GetString("facebook_connect");
            // Logs out and then reloads the whole app; the label update just before the reload
            // shows the new state while it happens.
            Locator.Updater.ReloadApp(ReloadResaon.FacebookLogout);
        };
    }


	private void LoginFacebook()
	{
		// Stored in a field rather than a local, so OnApplicationPause can also close it if the
		// login flow leaves the app.
		_waitDialog = GuiManager.I.ShowDialog<DialogWaitMediator>();
		_waitDialog.Init(string.Empty);

		// Disabling the button blocks repeated taps while the login is pending. OnApplicationPause
		// reads that disabled state as a sign that a login is under way.
		NGUIHelper.ButtonEnable(FacebookButton.Button, false);
		ViewModel.ConnectFB(delegate(ReloadResaon str, bool authResult)
		{
			if (!IsDisposed)
			{
				// The callback can arrive after this view is disposed, so the button is touched
				// only while the view is alive. A successful login reloads the app whether or not
				// the view is alive.
				NGUIHelper.ButtonEnable(FacebookButton.Button, true);
			}

			if (authResult)
			{
				Locator.Updater.ReloadApp(ReloadResaon.FacebookConnectedFromFriendsGUI);
			}
			else if (_waitDialog != null)
			{
				_waitDialog.Close();
				_waitDialog = null;
			}
		});
	}


    /// <summary>
    /// Unity calls this when the app pauses or resumes, for example when an external login screen
    /// takes over. On pause during a pending login, it re-enables the button and closes the topmost
    /// dialog. On resume, it closes the stored wait dialog and re-enables the button if it is still
    /// disabled.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (IsDisposed)
        {
            return;
        }

        if (pause && !FacebookButton.Button.isEnabled)
        {
            NGUIHelper.ButtonEnable(FacebookButton.Button, true);

            if (GuiManager.I.Dialog != null && GuiManager.I.Dialog.Current != null)
            {
                GuiManager.I.Dialog.Current.Close();
            }
        }

        if (!pause)
        {
            if (_waitDialog != null)
            {
                _waitDialog.Close();
                _waitDialog = null;
            }

            if (!FacebookButton.Button.isEnabled)
            {
                NGUIHelper.ButtonEnable(FacebookButton.Button, true);
            }
        }
    }

    /// <summary>
    /// The send-gifts button is always hidden here. Exactly one platform button is shown for
    /// Amazon, Android, iOS or Wp. For any other platform id, for example Develop, none is
    /// activated here.
    /// </summary>
    private void UpdateBottomSocialButtons()
    {
        string fb_button_locale_id = _container.Use<ISocialUser>().AuthenticatedInFacebook ? "facebook_connected" : "facebook_connect";
        FacebookButton.LabelText = Locale.Instance.GetString(fb_button_locale_id);
		
        NGUITools.SetActive(SendGiftsButton.gameObject, false);

		if(Use<IConfig>().PlatformId == RunPlatform.Amazon)
		{
			UpdateBottomSocialButton(AmazonButton);
		}
		else if(Use<IConfig>().PlatformId == RunPlatform.Android)
		{
			UpdateBottomSocialButton(GpButton);
		}
        else if (Use<IConfig>().PlatformId == RunPlatform.iOS)
        {
            UpdateBottomSocialButton(GcButton);
        }
		else if(Use<IConfig>().PlatformId == RunPlatform.Wp)
		{
			UpdateBottomSocialButton(MsaButton);
		}
    }

	private void UpdateBottomSocialButton(CountButton button)
	{
		// Reuses the Facebook connect and connected strings for the platform login state.
		button.LabelText = _container.Use<ISocialUser>().AuthenticatedInGameCenter ? Locale.Instance.GetString("facebook_connected") 
			: Locale.Instance.GetString("facebook_connect");

		NGUITools.SetActive(button.gameObject, true);
	}

    private void UpdateInviteButton()
    {
        NGUIHelper.ButtonEnable(InviteFriendsButton.GetComponent<UIButton>(), _container.Use<ISocialUser>().CanInviteFriends);
    }

    private void UpdateRequestsCount()
    {
        // A parameterless overload, used by OnCreate and OnCloseGiftsWindow, that passes an empty
        // id. The id parameter is never read.
        UpdateRequestsCount(Guilds.Models.UserId.Empty);
    }

    private void UpdateRequestsCount(Guilds.Models.UserId temp)
    {
        var wishes = new List<FriendInfo>(Locator.Player.FriendInfos.Values.Where(_info => _info.IncomingWishActive()));

        int wishcount = wishes.Count;

        // The badge value is set even when the badge is hidden. For example, 3 active incoming
        // wishes with no free gift left today gives Value 3 but Visible false.
        mGiftRequestWidget.Visible = wishcount > 0 && Locator.Def.GiftsDefinition.CanSendFreeGiftToDay();
        mGiftRequestWidget.Value = wishcount;

        // With no friends, the gifts-left counter is hidden and its value is not updated.
        if (_container.Use<ISocialUser>().Friends.Count == 0)
        {
            mGiftsLeftCounter.gameObject.SetActive(false);
        }
        else
        {
            mGiftsLeftCounter.gameObject.SetActive(true);

            CounterWidget.SetValue(mGiftsLeftCounter, SharedLogicQuery.Instance.Player.GetFreeGiftsLeft());
        }
    }
	
	private void UpdateReceivedGiftsCount()
	{
		// The received-gifts tab badge appears only when at least one unused gift exists.
		int count = DataCenter.PlayerModel.UnusedGifts.Count;

		ReceivedGiftTabButton.Count.Visible = count > 0;
		ReceivedGiftTabButton.Count.Value = count;
	}
}
