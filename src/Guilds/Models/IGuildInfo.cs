/*
 * Notifying, delayed-loadable guild record. Identity and settings are settable, while members,
 * friends, member count and fullness are read-only.
 */
using Parsing;
using System.Collections.Generic;

namespace Guilds.Models
{
    public interface IGuildInfo : INotifyingEntity, IDelayedLoadable
    {
        SId<Guild> GuildId { get; set; }

        GuildStatus GuildStatus { get; set; }

        int Level { get; set; }

        string Name { get; set; }

        string Description { get; set; }

        Emblem Emblem { get; set; }

        GuildType GuildType { get; set; }

        int MinimumEntryLevel { get; set; }

        /// <summary>
        /// MembersCount and IsFull have no setter, so they cannot be assigned through this
        /// contract.
        /// </summary>
        int MembersCount { get; }

        int TokensCount { get; set; }

        int HelpsCount { get; set; }

        List<UserId> Members { get; }

        bool IsFull { get; }

        List<UserId> Friends { get; }
    }
}
