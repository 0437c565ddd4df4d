/*
 * Shows a chat event saying a member left. Only UserId depends on the message data, and the text
 * is a fixed localized key.
 */
using Guilds.Models;
using Guilds.Models.Messages.Chat;
using uGUI.Carousel;

namespace Guilds
{
	public class LeavingEventMessageViewModel : MessageBaseViewModel<LeavingEventMessage>
	{
		public LeavingEventMessageViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
		{
			data = new LeavingEventMessage();
		}

		public string MessageText
		{
			get { return this.Use<ILocale>().Get("user_leaving_guild"); }
		}

		public UserId UserId
		{
			get { return data.LeftId; }
		}

		protected override void Init(IData _data)
		{
			// The same instance means no base init and no notifications.
			if (_data == data)
				return;

			base.Init(_data);

			PropertyChanged(() => MessageText);
			PropertyChanged(() => UserId);
		}
	}
}
