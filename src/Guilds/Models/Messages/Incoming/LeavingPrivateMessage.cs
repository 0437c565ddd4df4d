/*
 * Incoming message naming the user who left and the guild left, shown by
 * LeavingMineEventMessageView.
 */
using Assets.Scripts.Gui.Dialog;

namespace Guilds.Models.Messages.Incoming
{
    [TypeMap(typeof (LeavingMineEventMessageView))]
    public class LeavingPrivateMessage : Message
    {
        public UserId LeftId { get; set; }
        public SId<Guild> LeftGuildId{ get; set; }
    }
}
