// Stand-in for the game's guild queries: each asks the shared logic's "guild.<name>" query through ISharedController.Query.
using Common.Models;
using Guilds.Models;
using Guilds.Models.Services;
using LibraryUpgrades.SharedLogic;

namespace Guilds.SharedLogic
{
    public class GuildSharedLogicQueries : ServiceBase, IGuildSharedLogicQueries
    {
        public CanRequestHelpQueryData CanRequestHelp(GuildHelpRequestArguments arguments)
        {
            return Use<Parsing.IModelParser>().Parse<CanRequestHelpQueryData>(Ask("guild.canRequestHelp", arguments));
        }

        public ErrorCode CanHelp(GuildHelpResponseArguments arguments)
        {
            return LibrarySharedLogicQueries.ToErrorCode(Code(Ask("guild.canHelp", arguments)));
        }

        public bool IsAbleToRevieveHelp()
        {
            AJSValue value = Ask("guild.isAbleToRecieveHelp", null);
            return !value.IsNull && value.AsBool;
        }

        public ErrorCode CanCreateGuild(GuildCreationArguments arguments)
        {
            return LibrarySharedLogicQueries.ToErrorCode(Code(Ask("guild.canCreateGuild", arguments)));
        }

        public ErrorCode CanAssignNewRole(RoleChangingArguments arguments)
        {
            return LibrarySharedLogicQueries.ToErrorCode(Code(Ask("guild.canAssignNewRole", arguments)));
        }

        public ErrorCode CanJoinOpenGuild(JoinOpenGuildArguments arguments)
        {
            return LibrarySharedLogicQueries.ToErrorCode(Code(Ask("guild.canJoinOpenGuild", arguments)));
        }

        public ErrorCode CanRequestEntry(EntryRequestArguments arguments)
        {
            return LibrarySharedLogicQueries.ToErrorCode(Code(Ask("guild.canRequestEntry", arguments)));
        }

        public ErrorCode CanRespondInvite(InvitationResponseArguments arguments)
        {
            return LibrarySharedLogicQueries.ToErrorCode(Code(Ask("guild.canRespondInvite", arguments)));
        }

        public ErrorCode CanRespondRequestEntry(EntryResponseArguments arguments)
        {
            return LibrarySharedLogicQueries.ToErrorCode(Code(Ask("guild.canRespondRequestEntry", arguments)));
        }

        public ErrorCode CanKick(KickingArguments arguments)
        {
            return LibrarySharedLogicQueries.ToErrorCode(Code(Ask("guild.canKick", arguments)));
        }

        public ErrorCode CanLeaveGuild(GuildLeavingArguments arguments)
        {
            return LibrarySharedLogicQueries.ToErrorCode(Code(Ask("guild.canLeaveGuild", arguments)));
        }

        public ErrorCode CanRemoveGuild(GuildRemovementArguments arguments)
        {
            return LibrarySharedLogicQueries.ToErrorCode(Code(Ask("guild.canRemoveGuild", arguments)));
        }

        public ErrorCode CanReleaseHelpCooldown(ReleaseHelpCooldownArguments arguments)
        {
            return LibrarySharedLogicQueries.ToErrorCode(Code(Ask("guild.canReleaseHelpCooldown", arguments)));
        }

        public ErrorCode CanInvite(InvitationRequestArguments arguments)
        {
            return LibrarySharedLogicQueries.ToErrorCode(Code(Ask("guild.canInvite", arguments)));
        }

        public ErrorCode HasNonExpiredHelpRequest()
        {
            return LibrarySharedLogicQueries.ToErrorCode(Code(Ask("guild.hasNonExpiredHelpRequest", null)));
        }

        private AJSValue Ask(string name, ServiceArguments arguments)
        {
            if (arguments == null)
                return Use<ISharedController>().Query(name);
            arguments.Time = Use<ISharedController>().GetServerTimeNow();
            return Use<ISharedController>().Query(name, LibrarySharedLogicCommands.ToParams(arguments));
        }

        private static string Code(AJSValue value)
        {
            return value.IsNull ? null : value.AsString;
        }
    }
}
