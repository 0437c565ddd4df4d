/*
 * Shows a private notice that the user left a guild, with GuildInfo requested for LeftGuildId.
 * Unlike the kicked notice, Init calls Binder.Release first. A missing or non-default-status guild
 * is shown with a deleted-guild text instead of its name.
 */
using Guilds;
using Guilds.Models;
using Guilds.Models.Messages.Incoming;
using uGUI.Carousel;

namespace Guilds
{
	public class LeavingMineEventMessageViewModel : GuildMessageBaseViewModel<LeavingPrivateMessage>
	{
		string guildName
		{
			get
			{
				var guildInfo = GuildInfo;

				// A missing GuildInfo also counts as deleted. So until GuildInfo is set, the text
				// reads as a deleted guild.
				var isGuildDeleted = guildInfo == null || guildInfo.GuildStatus != default(GuildStatus);

				return isGuildDeleted
				? this.Use<ILocale>().Get("guild_is_deleted")
				: guildInfo.Name;
			}
		}

		public LeavingMineEventMessageViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
		{
			data = new LeavingPrivateMessage();
		}

		public string MessageText
		{
			get { return this.Use<ILocale>().Get("you_leaving_guild", guildName); }
		}
		
		protected override void Init(IData _data)
		{
			if (_data == data)
				return;

			base.Init(_data);

			Binder.Release();

			// GuildInfo is cleared before notifying, so the previous message's guild is never
			// shown for this one.
			GuildInfo = null;

			PropertyChanged(() => MessageText);
			PropertyChanged(() => GuildInfo);

			GetGuildInfo(data.LeftGuildId);
		}

		protected override void NotifyPropertyChangedOnGuildLoaded()
		{
			PropertyChanged(() => GuildInfo);
			PropertyChanged(() => MessageText);
		}
	}
}
