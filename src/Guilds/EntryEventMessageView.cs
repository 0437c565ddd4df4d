namespace Guilds
{
	using UnityEngine;
	using UnityEngine.UI;
	using GuildChat.uGUI;
	using Guilds.Models;
	using Garsatia.Gui;

	/// <summary>
	/// A member joined the guild: their panel and the "joined" line.
	/// </summary>
	[MediatorUgui(0.5f)]
	[PlatformSpecificView(Garsatia.Core.Config.RunPlatform.All, typeof(EntryEventMessageView), "EntryEventMessage")]
	public class EntryEventMessageView : MessageBaseView<EntryEventMessageViewModel, Guilds.Models.Messages.Chat.EntryEventMessage>
	{
		[SerializeField]
		private Text messageLabel;

		[SerializeField]
		private UserPanelView userPanel;

		/// <summary>
		/// The entrant is a member from now on, so the panel marks them as one.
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
			get { return messageLabel.text; }
			set { messageLabel.text = value; }
		}

		protected override void PrepareBindings()
		{
			base.PrepareBindings();

			this.Bind<string>(() => MessageText, vm => vm.MessageText);
			this.Bind<UserId>(() => UserId, vm => vm.UserId);
		}
	}
}
