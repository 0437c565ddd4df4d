/*
 * Arguments for getting into a guild. The abstract GuildEnterArguments carries the incomer, the
 * guild and the EntryWay, shared by joining an open guild and by answering an entry or an
 * invitation. Entry and invitation requests derive from ServiceArguments directly and carry only
 * their own fields.
 */
using Common.Models;

namespace Guilds.Models.Services
{
    public abstract class GuildEnterArguments : ServiceArguments
    {
        protected GuildEnterArguments(){}

        public UserId IncomerId { get; set; }
        public SId<Guild> InvitingGuildId { get; set; }
        public EntryWay EntryWay { get; set; }        
    }

    public class JoinOpenGuildArguments : GuildEnterArguments
    {
        public StatisticsInfo StatisticsInfo { get; set; }
    }

    public class EntryRequestArguments : ServiceArguments
    {
	    public SId<Guild> EntryGuildId{ get; set; }
		public StatisticsInfo StatisticsInfo { get; set; }
    }

    /// <summary>
    /// Carries the answered message's id, the chosen RequestState and the EntryRequest itself
    /// beside the inherited fields.
    /// </summary>
    public class EntryResponseArguments : GuildEnterArguments
    {
	    public Id<Messages.Message> MessageId{ get; set; }
	    public Requests.RequestState State{ get; set; }
		public Requests.EntryRequest EntryRequest { get; set; }
    }

    public class InvitationRequestArguments : ServiceArguments
    {
		public UserId InviteeId { get; set; }
        public ScreenName ScreenName { get; set; }
    }

    public class InvitationResponseArguments : GuildEnterArguments
    {
        public Id<Messages.Message> MessageId { get; set; }
        public Requests.RequestState State { get; set; }

        public StatisticsInfo StatisticsInfo { get; set; }
    }
}
