/*
 * Incoming form of RoleChangingEventMessage with the same member, SeizedById and old and new
 * roles, plus the guild id, mapped to RoleChangingPrivateMessageView.
 */
using Assets.Scripts.Gui.Dialog;

namespace Guilds.Models.Messages.Incoming
{
    [TypeMap(typeof (RoleChangingPrivateMessageView))]
    public class RoleChangingPrivateMessage : Message
    {
        public UserId GuildMemberId{ get; set; }
        public UserId SeizedById{ get; set; }
        public GuildRole OldRole { get; set; }
        public GuildRole NewRole{ get; set; }
        public SId<Guild> GuildId{ get; set; }
    }
}
