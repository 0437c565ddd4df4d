/*
 * Incoming message wrapping an EntryRequest, shown through EntryRequestMessageView;
 * IsIncomingMessage is true for it.
 */
using Assets.Scripts.Gui.Dialog;
using Guilds.Models.Requests;

namespace Guilds.Models.Messages.Incoming
{
    [TypeMap(typeof (EntryRequestMessageView))]
    public class EntryRequestMessage : Message
    {
        public EntryRequest EntryRequest{ get; set; }
    }
}
