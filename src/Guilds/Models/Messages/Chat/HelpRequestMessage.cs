/*
 * Chat message that carries one HelpRequest and is shown through HelpRequestMessageView.
 */
using Assets.Scripts.Gui.Dialog;
using Guilds.Models.Requests;

namespace Guilds.Models.Messages.Chat
{
    [TypeMap(typeof(HelpRequestMessageView))]
    public class HelpRequestMessage : Message
    {
        public HelpRequest HelpRequest { get; set; }
    }
}
