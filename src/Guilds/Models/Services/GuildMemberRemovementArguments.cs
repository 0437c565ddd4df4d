/*
 * Leaving and removing a guild each take only the guild's id, in separate argument types.
 */
using Common.Models;

namespace Guilds.Models.Services
{
    public class GuildLeavingArguments : ServiceArguments
    {
        public SId<Guild> GuildId { get; set; }
    }

    public class GuildRemovementArguments : ServiceArguments
    {
        public SId<Guild> GuildId { get; set; }
    }
}
