/*
 * Message model holding plain text, tagged with TypeMap pointing at SystemMessageView.
 */
using Assets.Scripts.Gui.Dialog;
using Guilds.Models.Messages;
using Guilds;

namespace Guilds
{
    [TypeMap(typeof(SystemMessageView))]
    public class SystemMessage : Message
    {
        public string Text;
    }
}
