/*
 * Incoming message carrying an InvitationRequest; its namespace makes IsIncomingMessage true, and
 * InvitationRequestMessageView displays it.
 */
using Assets.Scripts.Gui.Dialog;
using Guilds.Models;
using Guilds.Models.Requests;

namespace Guilds.Models.Messages.Incoming
{
	[TypeMap(typeof(InvitationRequestMessageView))]
	public class InvitationRequestMessage : Message
    {
		public InvitationRequest InvitationRequest { get; set; }
    }
}
