/*
 * Defines the guild models. A shared base holds identity, level, name, emblem and type. Guild is
 * the full guild a player belongs to, and GuildInfo is a lighter form held in search results and
 * the global top list. Guild derives its member list and count from its GuildMembers map, while
 * GuildInfo stores both as plain values. The base Friends property intersects the member list with
 * the social user's friends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Parsing;
using Parsing.Attributes;
using Guilds.Attributes;

namespace Guilds.Models
{
    public abstract class BaseGuild : ActiveModel
    {
        public BaseGuild(IServiceContainer container)
            : base(container)
        { 
            // Every guild starts with an empty emblem and Loaded set to true.
            Emblem = new Emblem(); 
            Loaded = true;
        }

        public GuildStatus GuildStatus { get; set; }

        [StateId(Serialize = true)]
        public SId<Guild> GuildId { get; set; }
        public int Level { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Emblem Emblem { get; set; }
        public GuildType GuildType { get; set; }
        public int MinimumEntryLevel { get; set; }
        public int TokensCount { get; set; }

        public int HelpsCount { get; set; }

        public abstract List<UserId> Members { get; set; }

        public bool Loaded { get; set; }

        public List<UserId> Friends
        {
            get
            {
				// Friends with an empty id are dropped first. Intersect then keeps members who are
				// friends, in member order and without duplicates.
				List<UserId> friends = Use<ISocialUser>().Friends.Values.Where (p => !p.UserId.IsEmpty).Select (p => p.UserId).ToList ();
				List<UserId> intersect = Members.Intersect(friends).ToList();
                return intersect;
            }
        }
    }

    public class Guild : BaseGuild, IGuildInfo
    {
        public Guild(IServiceContainer container)
            : base(container)
        {
            Chat = new SharedChat();
            GuildHouse = new SharedGuildHouse();
            GuildMembers = new Dictionary<UserId, GuildMember>(); 
        }

        /// <summary>
        /// MembersCount, IsFull and IsReady all read this map, which is why AlsoNotify names them.
        /// </summary>
        [AlsoNotify("MembersCount", "IsFull", "IsReady")]
        public Dictionary<UserId, GuildMember> GuildMembers { get; set; }
        public SharedChat Chat { get; set; }
        public SharedGuildHouse GuildHouse { get; set; }
        public UserId Creator { get; set; }
        public string Password { get; set; }
        public int LastItemId { get; set; }

        public int MembersCount
        {
            get { return GuildMembers.Count; }
        }

        public override List<UserId> Members
        {
            // Rebuilt from the map keys on every read. The setter does nothing, so assigning a
            // list has no effect.
            get { return GuildMembers.Keys.ToList(); }
            set { }
        }

        public bool IsReady
        {
            get { return MembersCount > 0 && GuildStatus == GuildStatus.Active; }
        }

        public bool IsFull
        {
            // Uses >=, so a guild with exactly MaxMembers members counts as full.
            get { return MembersCount >= Use<IDataCenter>().Definitions.GuildOptions.MaxMembers; }
        }

        public bool HasPlaceFor(GuildRole guildRole)
        {
            // Counts the members holding the given role and compares that count with the role's
            // limit. For example, a limit of 2 with 2 Elders already present gives false.
            return GuildMembers.Count(a => a.Value.GuildRole == guildRole) <
                   Use<IDataCenter>().Definitions.GuildOptions.MaxUsers[guildRole];
        }
    }

    public class GuildInfo : BaseGuild, IGuildInfo
    {
        public GuildInfo(IServiceContainer container)
            : base(container)
        { }


        public int FriendsInGuildCount
        {
            get { return 0;}
        }

        public int MembersCount { get; set; }

        /// <summary>
        /// Unlike Guild, this stores whatever list is assigned, independent of MembersCount.
        /// </summary>
        public override List<UserId> Members { get; set; }

        public bool IsFull
        {
			get { return MembersCount >= Use<IDataCenter>().Definitions.GuildOptions.MaxMembers; }
        }
    }

    /// <summary>
    /// The guild's announcements keyed by int, starting empty.
    /// </summary>
    public class SharedGuildHouse : INotifyingEntity
    {
        public SharedGuildHouse()
        {
            Announcements = new Dictionary<int, Announcement>();
        }

        public Dictionary<int, Announcement> Announcements { get; set; }
    }
}
