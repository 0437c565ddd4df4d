/*
 * Chat message recording a member's change from OldRole to NewRole together with SeizedById,
 * displayed through RoleChangingEventMessageView.
 */
using Assets.Scripts.Gui.Dialog;

namespace Guilds.Models.Messages.Chat
{
    [TypeMap(typeof(RoleChangingEventMessageView))]
    public class RoleChangingEventMessage : Message
    {
        public UserId GuildMemberId { get; set; }
        public UserId SeizedById { get; set; }
        public GuildRole OldRole { get; set; }
        public GuildRole NewRole { get; set; }
    }
}
