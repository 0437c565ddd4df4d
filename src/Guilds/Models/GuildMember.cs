/*
 * Describes guild membership. A shared base holds the user, guild, role and help count. A full
 * member adds help state, and an info variant adds nothing.
 */
using System.Collections.Generic;
using Parsing;
using Parsing.Attributes;
using Guilds.Attributes;

namespace Guilds.Models
{
    public abstract class BaseGuildMember : IBaseGuildMember
    {
        protected BaseGuildMember()
        {
        }

        [StateId]
        public UserId UserId { get; set; }

        public SId<Guild> GuildId { get; set; }
        public GuildRole GuildRole { get; set; }
        
        public int HelpsCount { get; set; }
    }

    public class GuildMember : BaseGuildMember, INotifyingEntity
    {
        public GuildMember()
        {
        }

        public int HelpRequestId { get; set; }

        /// <summary>
        /// Not created by the constructor, so it stays null until something assigns it.
        /// </summary>
        public Dictionary<int, Help> UnassignedHelp { get; set; }

        /// <summary>
        /// True only for the Head and Elder roles; every other role gets false.
        /// </summary>
        public bool AllowWriteEvents
        {
            get { return GuildRole == GuildRole.Head || GuildRole == GuildRole.Elder; }
        }
    }

    public class GuildMemberInfo : BaseGuildMember, INotifyingEntity
    {
    }
}
