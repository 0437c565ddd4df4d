// Guild queries over the shared logic: each asks the guild module's query
// "guild.<name>" (registered in InitQueriesCommand) and parses its answer.
using Common.Models;
using Common.SharedLogic;
using Guilds.Models;
using Guilds.Models.Services;

namespace Guilds.SharedLogic
{
    /// <summary>
    /// Each check names one guild query and returns its answer parsed as the stated type, mostly an
    /// ErrorCode. Only the open-guild join check changes its arguments before sending them.
    /// </summary>
    internal class GuildSharedLogicQueries : SharedLogicQueries, IGuildSharedLogicQueries
    {
        public CanRequestHelpQueryData CanRequestHelp(GuildHelpRequestArguments arguments) { return Query<CanRequestHelpQueryData>("guild.canRequestHelp", arguments); }
        public ErrorCode CanHelp(GuildHelpResponseArguments arguments) { return Query<ErrorCode>("guild.canHelp", arguments); }
        public bool IsAbleToRevieveHelp() { return Query<bool>("guild.isAbleToRecieveHelp"); }
        public ErrorCode CanCreateGuild(GuildCreationArguments arguments) { return Query<ErrorCode>("guild.canCreateGuild", arguments); }
        public ErrorCode CanAssignNewRole(RoleChangingArguments arguments) { return Query<ErrorCode>("guild.canAssignNewRole", arguments); }
        /// <summary>
        /// Sent with the stored guild added, so the check sees the same guild that the join command
        /// will carry.
        /// </summary>
        public ErrorCode CanJoinOpenGuild(JoinOpenGuildArguments arguments) { return Query<ErrorCode>("guild.canJoinOpenGuild", WithGuild(arguments)); }
        public ErrorCode CanRequestEntry(EntryRequestArguments arguments) { return Query<ErrorCode>("guild.canRequestEntry", arguments); }
        public ErrorCode CanRespondInvite(InvitationResponseArguments arguments) { return Query<ErrorCode>("guild.canRespondInvite", arguments); }
        public ErrorCode CanRespondRequestEntry(EntryResponseArguments arguments) { return Query<ErrorCode>("guild.canRespondRequestEntry", arguments); }
        public ErrorCode CanKick(KickingArguments arguments) { return Query<ErrorCode>("guild.canKick", arguments); }
        public ErrorCode CanLeaveGuild(GuildLeavingArguments arguments) { return Query<ErrorCode>("guild.canLeaveGuild", arguments); }
        public ErrorCode CanRemoveGuild(GuildRemovementArguments arguments) { return Query<ErrorCode>("guild.canRemoveGuild", arguments); }
        public ErrorCode CanReleaseHelpCooldown(ReleaseHelpCooldownArguments arguments) { return Query<ErrorCode>("guild.canReleaseHelpCooldown", arguments); }
        public ErrorCode CanInvite(InvitationRequestArguments arguments) { return Query<ErrorCode>("guild.canInvite", arguments); }
        public ErrorCode HasNonExpiredHelpRequest() { return Query<ErrorCode>("guild.hasNonExpiredHelpRequest"); }

        /// <summary>The join check reads the guild joined, as the join command carries it.</summary>
        private JoinOpenGuildWithGuild WithGuild(JoinOpenGuildArguments arguments)
        {
            // Copies the join arguments field by field into a subtype and adds the stored guild,
            // looked up by the inviting guild's id as text as ExecuteWithGuild does. A property
            // later added to JoinOpenGuildArguments reaches this check only if it is also copied
            // here.
            return new JoinOpenGuildWithGuild
            {
                IncomerId = arguments.IncomerId, InvitingGuildId = arguments.InvitingGuildId, EntryWay = arguments.EntryWay,
                StatisticsInfo = arguments.StatisticsInfo,
                Guild = ((GuildService)Use<IGuildService>()).StoredGuild(arguments.InvitingGuildId.ToString())
            };
        }

        /// <summary>
        /// A private subtype, so the join check's arguments gain a Guild property without changing
        /// the public arguments type.
        /// </summary>
        private class JoinOpenGuildWithGuild : JoinOpenGuildArguments
        {
            /// <summary>
            /// Set only by WithGuild.
            /// </summary>
            public object Guild { get; set; }
        }
    }
}
