/*
 * Incoming message carrying a FriendshipRequest, mapped to FriendshipResponseMessageView instead
 * of the request view.
 */
using Assets.Scripts.Gui.Dialog;
using Guilds.Models;
using Guilds.Models.Requests;

namespace Guilds.Models.Messages.Incoming
{
    [TypeMap(typeof(FriendshipResponseMessageView))]
    public class FriendshipResponseMessage : Message
    {
        public FriendshipRequest FriendshipRequest { get; set; }
    }
}
