/*
 * Argument types for chat and member-management service calls, all deriving from ServiceArguments.
 * Announcements are added by text or deleted by id, muting sets a flag for one user, kicking names
 * both user ids and the guild, and role changing assigns a GuildRole to a user.
 */
using Common.Models;

namespace Guilds.Models.Services
{
    public class AnnouncementAddArguments : ServiceArguments
    {
        public string Text { get; set; }
    }

    public class AnnouncementDeleteArguments : ServiceArguments
    {
        public int AnnouncementId { get; set; }
    }

    public class MutingArguments : ServiceArguments
    {
        public UserId UserId { get; set; }

        public bool IsMuted { get; set; }
    }

    public class KickingArguments : ServiceArguments
    {
        public UserId KickedId { get; set; }

        public UserId SeizedById { get; set; }

        public SId<Guild> GuildId { get; set; }
    }

    public class RoleChangingArguments : ServiceArguments
    {
        public UserId UserId { get; set; }

        public GuildRole GuildRole { get; set; }
    }
}
