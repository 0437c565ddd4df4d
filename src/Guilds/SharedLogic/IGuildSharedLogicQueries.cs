/*
 * Guild check contract. Thirteen of the fifteen checks return an ErrorCode, where Ok is the zero
 * member, and most take the same arguments type as the matching command.
 */
using Common.Models;
using Guilds.Models;
using Guilds.Models.Services;

namespace Guilds.SharedLogic
{
    public interface IGuildSharedLogicQueries : IServiceBase
    {
        /// <summary>
        /// Unlike the others, this check returns CanRequestHelpQueryData rather than a bare
        /// ErrorCode.
        /// </summary>
        CanRequestHelpQueryData CanRequestHelp(GuildHelpRequestArguments arguments);
        ErrorCode CanHelp(GuildHelpResponseArguments arguments);
        /// <summary>
        /// Returns a bool and takes no arguments, unlike the ErrorCode checks.
        /// </summary>
        bool IsAbleToRevieveHelp();
        ErrorCode CanCreateGuild(GuildCreationArguments arguments);
        ErrorCode CanAssignNewRole(RoleChangingArguments arguments);
        ErrorCode CanJoinOpenGuild(JoinOpenGuildArguments arguments);
        ErrorCode CanRequestEntry(EntryRequestArguments arguments);
        ErrorCode CanRespondInvite(InvitationResponseArguments arguments);
        ErrorCode CanRespondRequestEntry(EntryResponseArguments arguments);
        ErrorCode CanKick(KickingArguments arguments);
        ErrorCode CanLeaveGuild(GuildLeavingArguments arguments);
        ErrorCode CanRemoveGuild(GuildRemovementArguments arguments);
        ErrorCode CanReleaseHelpCooldown(ReleaseHelpCooldownArguments arguments);
        ErrorCode CanInvite(InvitationRequestArguments arguments);
        /// <summary>
        /// Returns an ErrorCode even though its name reads as a yes-or-no question.
        /// </summary>
        ErrorCode HasNonExpiredHelpRequest();
    }
}
