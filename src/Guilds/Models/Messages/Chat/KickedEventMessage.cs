/*
 * Chat message holding two user ids, the kicked user and SeizedById, shown by
 * KickedEventMessageView.
 */
using Assets.Scripts.Gui.Dialog;

namespace Guilds.Models.Messages.Chat
{
    [TypeMap(typeof (KickedEventMessageView))]
    public class KickedEventMessage : Message
    {
        public UserId KickedId{ get; set; }

        public UserId SeizedById{ get; set; }
    }
}
