/*
 * Arguments for sending one message to a single receiver or to a whole guild, with StatisticsInfo
 * as a snapshot of a guild's id, type and level.
 */
using Common.Models;
using Guilds.Models.Messages;

namespace Guilds.Models.Services
{
    public class SendPrivateMessageArguments : ServiceArguments
    {
        public UserId SenderId { get; set; }
        public UserId RecieverId { get; set; }

        public Message Message { get; set; }
        public StatisticsInfo StatisticsInfo { get; set; }
    }

    public class StatisticsInfo
    {
        public StatisticsInfo(){}
        /// <summary>
        /// Copies id, type and level from guildInfo; with null, every field keeps its default, such
        /// as GuildLevel 0.
        /// </summary>
        public StatisticsInfo(IGuildInfo guildInfo)
        {
            if(guildInfo != null)
            {
                GuildId = guildInfo.GuildId;
                GuildType = guildInfo.GuildType;
                GuildLevel = guildInfo.Level;
            }
        }
        public SId<Guild> GuildId { get; set; }
        public GuildType GuildType { get; set; }
        public int GuildLevel { get; set; }
    }

    public class SendSharedMessageArguments : ServiceArguments
    {
		public UserId SenderId { get; set; }
		public SId<Guild> RecievingGuildId { get; set; }

		public Message Message { get; set; }
    }
}
