/*
 * Chat message naming the user who left, shown through LeavingEventMessageView.
 */
using Assets.Scripts.Gui.Dialog;

namespace Guilds.Models.Messages.Chat
{
    [TypeMap(typeof (LeavingEventMessageView))]
    public class LeavingEventMessage : Message
    {
        public UserId LeftId{ get; set; }
    }
}
