/*
 * Exposes a chat message announcing that a user entered the guild, with a localized text and the
 * entered user's id. Both properties are re-announced when a different data object is applied
 * through Init.
 */
using System.Linq.Expressions;
using Guilds.Models;
using Guilds.Models.Messages.Chat;
using uGUI.Carousel;

namespace Guilds {
	public class EntryEventMessageViewModel : MessageBaseViewModel<EntryEventMessage> {

		public EntryEventMessageViewModel(IServiceContainer container, IViewModelFactory factory) : base (container, factory) {
			data = new EntryEventMessage ();
		}

		#region Properties

		public string MessageText {
			get { return Use<ILocale> ().Get ("joined_guild"); }
		}

		public UserId UserId  {
			get { return data.EnteredId; }
		}

		#endregion

		protected override void Init (IData _data) {
			// Casting to object makes this a reference check, so applying the same data instance
			// again skips base initialization and notifications.
			if ((object)_data == (object)data)
				return;
			base.Init (_data);
			PropertyChanged(() => MessageText);
			PropertyChanged(() => UserId);
		}
	}
}
