/*
 * Shows the message that the player has joined a guild, as a text label and a guild icon.
 * PrepareBindings ties both to the view model. The property setters write straight into the label
 * and into the icon's own view model, so the view keeps no copy of its own.
 */
namespace Guilds
{
	using UnityEngine;
	using UnityEngine.UI;
	using GuildChat.uGUI;
	using Guilds.Models;
	using Garsatia.Gui;

	/// <summary>
	/// The player has entered a guild: the guild's icon and the line naming it.
	/// </summary>
	[MediatorUgui(0.5f)]
	[PlatformSpecificView(Garsatia.Core.Config.RunPlatform.All, typeof(EntryMineMessageView), "EntryMineMessage")]
	public class EntryMineMessageView : MessageBaseView<EntryMineMessageViewModel, Guilds.Models.Messages.Incoming.EntryMineMessage>
	{
		[SerializeField]
		private Text messageLabel;

		[SerializeField]
		private GuildIconView guildIcon;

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

			// After the base bindings, MessageText and GuildInfo each follow the view model
			// property of the same name.
			this.Bind<string>(() => MessageText, vm => vm.MessageText);
			this.Bind<IGuildInfo>(() => GuildInfo, vm => vm.GuildInfo);
		}
	}
}
