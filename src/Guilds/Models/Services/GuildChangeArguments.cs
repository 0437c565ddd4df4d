/*
 * Fields for changing a guild's description, type and minimum entry level; unlike
 * GuildCreationArguments, it has no name or emblem.
 */
using Common.Models;

namespace Guilds.Models.Services
{
    public class GuildChangeArguments : ServiceArguments
    {
        public string Description { get; set; }
        public GuildType GuildType { get; set; }

        public int MinimumEntryLevel { get; set; }
    }
}
