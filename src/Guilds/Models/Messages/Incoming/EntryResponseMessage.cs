/*
 * Incoming message wrapping the same EntryRequest type as EntryRequestMessage, but mapped to
 * EntryRequestResultMessageView.
 */
using Assets.Scripts.Gui.Dialog;
using Guilds.Models.Requests;

namespace Guilds.Models.Messages.Incoming
{
    [TypeMap(typeof (EntryRequestResultMessageView))]
    public class EntryResponseMessage : Message
    {
        public EntryRequest EntryRequest{ get; set; }
    }
}
