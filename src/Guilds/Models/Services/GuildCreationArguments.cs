/*
 * Everything a new guild is created with: name, description, emblem, type and minimum entry level.
 */
using Common.Models;

namespace Guilds.Models.Services
{
    public class GuildCreationArguments : ServiceArguments
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Emblem Emblem { get; set; }
        public GuildType GuildType { get; set; }

        public int MinimumEntryLevel { get; set; }
    }
}
