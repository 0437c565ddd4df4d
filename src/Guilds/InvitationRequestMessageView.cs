/*
 * Shows an incoming guild invitation in the chat list, with the inviter's user panel, the inviting
 * guild's icon, a localized text and OK and Cancel buttons. PrepareBindings copies view-model
 * values into the child panels and label, and OnCreate wires the two buttons. Accepting has
 * guards: if the player is already in a guild or the guild is full, a dialog is shown and no
 * response is sent. Cancel always forwards a rejection.
 */
namespace Guilds
{
	using UnityEngine;
	using UnityEngine.UI;
	using GuildChat.uGUI;
	using GuildChat;
	using Common;
	using Guilds.Models;
	using Garsatia.Gui;

	/// <summary>
	/// Invitation request message view.
	/// </summary>
	[MediatorUgui(0.5f)]
    [PlatformSpecificView(Garsatia.Core.Config.RunPlatform.All,typeof(InvitationRequestMessageView), "InvitationRequestMessage")]
	public class InvitationRequestMessageView : MessageBaseView<InvitationRequestMessageViewModel, Guilds.Models.Messages.Incoming.InvitationRequestMessage>
	{
		[SerializeField]
		private Text messageLabel;
		
		[SerializeField]
		private UserPanelView userPanel;
		
		[SerializeField]
		private GuildIconView _guildIconView;
		
		[SerializeField]
		private Button btnOk;
		
		[SerializeField]
		private Button btnCancel;
		
		/// <summary>
		/// Forwards to the user panel's view model; the binding fills it from vm.InviterId.
		/// </summary>
		public UserId UserId
		{
			get { return userPanel.ViewModel.UserId; }
			
			set { userPanel.ViewModel.UserId = value; }
		}
		
		public IGuildInfo GuildInfo
		{
			get { return this._guildIconView.ViewModel.Guild; }
			
			set { this._guildIconView.ViewModel.Guild = value; }
		}
		
		public string MessageText
		{
			get { return this.messageLabel.text; }
			
			set { this.messageLabel.text = value; }
		}
		
		/// <summary>
		/// True makes both buttons non-interactable; the getter reads only btnOk and relies on the
		/// setter always changing both together.
		/// </summary>
		public bool BlockButtons
		{
			get { return !this.btnOk.interactable; }
			
			set
			{
				this.btnOk.interactable = !value;
				this.btnCancel.interactable = !value;
			}
		}
		
		public override void OnCreate()
		{
			base.OnCreate();
			this.btnOk.onClick.AddListener(this.OnClickOk);
			this.btnCancel.onClick.AddListener(this.OnClickCancel);
		}
		
		protected override void PrepareBindings()
		{
			base.PrepareBindings();

			
			this.Bind<UserId>(() => this.UserId, vm => vm.InviterId);
			this.Bind<IGuildInfo>(() => this.GuildInfo, vm =>vm.GuildInfo);
			this.Bind<string>(() => this.MessageText, vm => vm.MessageText);
			this.Bind<bool>(() => this.BlockButtons, vm => vm.BlockButtons);
		}
		
		/// <summary>
		/// Checks run in order, membership first and then capacity, so a player who is in a guild
		/// sees only the first dialog; neither branch calls Accept.
		/// </summary>
		public void OnClickOk()
		{
			if(ViewModel.InGuild)
			{
				ShowAlreadyInguildDialog();
				return;
			}
			
			if(ViewModel.GuildIsFull)
			{
				ShowGuildIsFullDialog();
				return;
			}
			
			ViewModel.Accept();
		}
		
		public void OnClickCancel()
		{
			ViewModel.Reject();
		}
		
		private void ShowAlreadyInguildDialog()
		{
			// The dialog is added in front of the current GUI, and InitOK gives it a single close
			// button with a localized title and text.
			var yesNoMediator = Use<IGuiManager>().ShowDialog<DialogYesNoMediator>(null, null, DialogShowMethod.AddFront);
			yesNoMediator.InitOK(Locale.Instance.GetString("join_guild_title"), Locale.Instance.GetString("leave_your_guild_first_text"), "close", false);
		}
		private void ShowGuildIsFullDialog()
		{
			var yesNoMediator = Use<IGuiManager>().ShowDialog<DialogYesNoMediator>(null, null, DialogShowMethod.AddFront);
			yesNoMediator.InitOK(Locale.Instance.GetString("join_guild_title"), Locale.Instance.GetString("guild_is_full_text"), "close", false);
		}
	}
}
