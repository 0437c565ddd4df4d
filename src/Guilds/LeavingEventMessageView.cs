/*
 * Shows a guild chat event about a member leaving, binding the message text and the leaving user's
 * id from the view model into a label and a user panel.
 */
namespace Guilds
{
	using UnityEngine;
	using UnityEngine.UI;
	using GuildChat.uGUI;
	using Guilds.Models;
	using Garsatia.Gui;

    /// <summary>
    /// Leaving event message view.
    /// </summary>
    [MediatorUgui(0.5f)]
	[PlatformSpecificView(Garsatia.Core.Config.RunPlatform.All,typeof(LeavingEventMessageView), "LeavingEventMessage")]
	public class LeavingEventMessageView : MessageBaseView<LeavingEventMessageViewModel, Guilds.Models.Messages.Chat.LeavingEventMessage>
	{
		[SerializeField]
		private Text messageLabel;
		
		[SerializeField]
		private UserPanelView userPanel;
		
		/// <summary>
		/// Writing the id also sets the panel's IsMember flag to true, for any value.
		/// </summary>
		public UserId UserId
		{
			get { return userPanel.ViewModel.UserId; }
			set
			{
				userPanel.ViewModel.UserId = value;
				userPanel.ViewModel.IsMember = true;
			}
		}
		
		public string MessageText
		{
			get { return this.messageLabel.text; }
			
			set { this.messageLabel.text = value; }
		}
		
		protected override void PrepareBindings()
		{
			base.PrepareBindings();
			
			this.Bind<string>(() => this.MessageText, vm => vm.MessageText);
			this.Bind<UserId>(() => UserId, vm => vm.UserId);
		}
	}
}
