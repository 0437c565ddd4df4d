/*
 * Shows a chat event saying a member was kicked. The guild name comes from the data center's
 * current guild, not from the message.
 */
using Guilds.Models;
using Guilds.Models.Messages.Chat;
using uGUI.Carousel;

namespace Guilds
{
	public class KickedEventMessageViewModel : MessageBaseViewModel<KickedEventMessage>
	{
		string guildName
		{
			// With no current guild, the localized text is formatted with an empty name.
			get { return guild != null ? guild.Name : string.Empty; }
		}

		Guild guild
		{
			get { return this.Use<IDataCenter>().Guild.CurrentGuild; }
		}

		public KickedEventMessageViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
		{
			data = new KickedEventMessage();
		}

		public string MessageText
		{
			get { return this.Use<ILocale>().Get("user_been_kicked", guildName); }
		}

		public UserId UserId
		{
			get { return data.KickedId; }
		}

		protected override void Init(IData _data)
		{
			// A repeated Init with the held instance raises nothing.
			if (_data == data)
				return;

			base.Init(_data);

			PropertyChanged(() => MessageText);
			PropertyChanged(() => UserId);
		}
	}
}
