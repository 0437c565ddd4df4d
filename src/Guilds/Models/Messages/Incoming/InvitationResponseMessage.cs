/*
 * Incoming message carrying an InvitationRequest, mapped to InvitationResponseMessageView rather
 * than the request view.
 */
using Assets.Scripts.Gui.Dialog;
using Guilds.Models;
using Guilds.Models.Requests;

namespace Guilds.Models.Messages.Incoming
{
    [TypeMap(typeof(InvitationResponseMessageView))]
    public class InvitationResponseMessage : Message
    {
        public InvitationRequest InvitationRequest { get; set; }
    }
}
