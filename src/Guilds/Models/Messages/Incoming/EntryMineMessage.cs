/*
 * Lives in the Incoming namespace, so IsIncomingMessage is true; it holds the entered guild's id.
 */
using Assets.Scripts.Gui.Dialog;

namespace Guilds.Models.Messages.Incoming
{
    [TypeMap(typeof (EntryMineMessageView))]
    public class EntryMineMessage : Message
    {
        public SId<Guild> EntryGuildId { get; set; }
    }
}
