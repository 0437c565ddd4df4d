/*
 * Chat message naming the user who entered, shown through EntryEventMessageView.
 */
using Assets.Scripts.Gui.Dialog;

namespace Guilds.Models.Messages.Chat
{
    [TypeMap(typeof (EntryEventMessageView))]
    public class EntryEventMessage : Message
    {
        public UserId EnteredId{ get; set; }
    }
}
