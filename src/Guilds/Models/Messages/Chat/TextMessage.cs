/*
 * Chat message pairing a sender id with its text, shown through TextMessageView.
 */
using Assets.Scripts.Gui.Dialog;

namespace Guilds.Models.Messages.Chat
{
	[TypeMap(typeof (TextMessageView))]
	public class TextMessage : Message
	{
		public UserId Sender{ get; set; }

		public string Text { get; set; }
	}
}
