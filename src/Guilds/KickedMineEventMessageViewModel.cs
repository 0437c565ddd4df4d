/*
 * Shows a private notice that the user was kicked. The guild name comes from GuildInfo, which Init
 * clears and then requests again for the message's GuildId.
 */
using Guilds;
using Guilds.Models;
using Guilds.Models.Messages.Incoming;
using uGUI.Carousel;

namespace Guilds
{
	public class KickedMineEventMessageViewModel : GuildMessageBaseViewModel<KickedPrivateMessage>
	{
		string guildName
		{
			get { return GuildInfo != null ? GuildInfo.Name : string.Empty; }
		}

		public KickedMineEventMessageViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
		{
			data = new KickedPrivateMessage();
		}

		public string MessageText
		{
			get { return this.Use<ILocale>().Get("you_been_kicked", guildName); }
		}

		protected override void Init(IData _data)
		{
			if (_data == data)
				return;

			base.Init(_data);

			// GuildInfo is cleared before notifying, so bindings show an empty name instead of the
			// previous message's guild.
			GuildInfo = null;

			PropertyChanged(() => MessageText);
			PropertyChanged(() => GuildInfo);

			GetGuildInfo(data.GuildId);
		}

		/// <summary>
		/// Both guild-dependent notifications are raised again, so the text picks up the loaded
		/// name.
		/// </summary>
		protected override void NotifyPropertyChangedOnGuildLoaded()
		{
			PropertyChanged(() => MessageText);
			PropertyChanged(() => GuildInfo);
		}
	}
}
