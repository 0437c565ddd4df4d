/*
 * Builds the text for the player's own entry into a guild, filled in with the guild's name once
 * that guild has loaded. Init asks for the guild by the message's EntryGuildId, and the
 * guild-loaded hook raises both properties so the view redraws.
 */
using Guilds.Models;
using Guilds.Models.Messages.Incoming;
using uGUI.Carousel;

namespace Guilds
{
	/// <summary>
	/// The player's own entry into a guild; the guild is loaded for its name and icon.
	/// </summary>
	public class EntryMineMessageViewModel : GuildMessageBaseViewModel<EntryMineMessage>
	{
		public EntryMineMessageViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
		{
			data = new EntryMineMessage();
		}

		public string MessageText
		{
			get { return Use<ILocale>().Get("you_joined_guild", GuildInfo != null && GuildInfo.Loaded ? GuildInfo.Name : string.Empty); }
		}

		protected override void Init(IData _data)
		{
			// The same message again needs no reload.
			if (_data == data)
				return;

			base.Init(_data);
			// Cleared first, so a reused view model shows no earlier guild's name while the new
			// one loads.
			GuildInfo = null;
			PropertyChanged(() => MessageText);
			PropertyChanged(() => GuildInfo);
			GetGuildInfo(data.EntryGuildId);
		}

		protected override void NotifyPropertyChangedOnGuildLoaded()
		{
			PropertyChanged(() => GuildInfo);
			PropertyChanged(() => MessageText);
		}
	}
}
