/*
 * Guild roles from NotInGuild to Head, each tagged with a Message key. NotInGuild, the zero
 * default, has an empty key.
 */
using Parsing;

namespace Guilds.Models
{
    public enum GuildRole
    {
        [Message("")]
        NotInGuild,
        [Message("guild_member")]
        GuildMember,
        [Message("guild_mentor")]
        Mentor,
        [Message("guild_elder")]
        Elder,
        [Message("guild_head")]
        Head
    }
}
