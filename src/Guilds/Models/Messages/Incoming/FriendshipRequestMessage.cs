/*
 * Incoming message carrying a FriendshipRequest; its namespace makes IsIncomingMessage true, and
 * FriendshipRequestMessageView displays it.
 */
using Assets.Scripts.Gui.Dialog;
using Guilds.Models;
using Guilds.Models.Requests;

namespace Guilds.Models.Messages.Incoming
{
    [TypeMap(typeof (FriendshipRequestMessageView))]
    public class FriendshipRequestMessage : Message
    {
        public FriendshipRequest FriendshipRequest { get; set; }
    }
}
