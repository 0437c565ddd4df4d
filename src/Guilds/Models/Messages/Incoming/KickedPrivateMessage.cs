/*
 * Incoming counterpart of KickedEventMessage that also names the guild, shown through
 * KickedMineEventMessageView.
 */
using Assets.Scripts.Gui.Dialog;

namespace Guilds.Models.Messages.Incoming
{
    [TypeMap(typeof (KickedMineEventMessageView))]
    public class KickedPrivateMessage : Message
    {
        public UserId KickedId{ get; set; }

        public UserId SeizedById{ get; set; }

        public SId<Guild> GuildId{ get; set; }
    }
}
