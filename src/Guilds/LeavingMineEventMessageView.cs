/*
 * Shows the private message about the player leaving a guild. The message text is bound to a
 * label, and the guild's info is bound to a guild icon.
 */
namespace Guilds
{
	using UnityEngine;
	using UnityEngine.UI;
	using GuildChat.uGUI;
	using GuildChat;
	using Guilds.Models;
	using Garsatia.Gui;

    /// <summary>
    /// Leaving mine event message view.
    /// </summary>
    [MediatorUgui(0.5f)]
	[PlatformSpecificView(Garsatia.Core.Config.RunPlatform.All,typeof(LeavingMineEventMessageView), "LeavingMineEventMessage")]
	public class LeavingMineEventMessageView : MessageBaseView<LeavingMineEventMessageViewModel, Guilds.Models.Messages.Incoming.LeavingPrivateMessage>
	{
		[SerializeField]
		private Text messageLabel;
		
		[SerializeField]
		private GuildIconView guildIcon;
		
		/// <summary>
		/// Forwards to the guild icon's view model; the binding fills it from vm.GuildInfo.
		/// </summary>
		public IGuildInfo GuildInfo
		{
			get { return guildIcon.ViewModel.Guild; }
			set { guildIcon.ViewModel.Guild = value; }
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
			this.Bind<IGuildInfo>(() => GuildInfo, vm => vm.GuildInfo);
		}
	}
}
