/*
 * Guild command contract. Each operation returns void and, with four exceptions, takes its own
 * arguments object. The operations cover creation, membership, invitations, entry requests,
 * messages, announcements, roles, helps and friendship.
 */
using Guilds.Models.Services;

namespace Guilds.SharedLogic
{
    public interface IGuildSharedLogicCommands : IServiceBase, IModelService
    {
        /// <summary>
        /// TestCallCommand, BecomeHead, RecieveHelp and WipeHelps are the only commands with no
        /// arguments object.
        /// </summary>
        void TestCallCommand();
        void BecomeHead();
        /// <summary>
        /// Several commands share an arguments type with a check in IGuildSharedLogicQueries, such
        /// as CreateGuild with CanCreateGuild and RespondHelp with CanHelp, so both can be fed the
        /// same object.
        /// </summary>
        void CreateGuild(GuildCreationArguments arguments);
        void ChangeGuild(GuildChangeArguments arguments);
        void LeaveGuild(GuildLeavingArguments arguments);
        void Invite(InvitationRequestArguments arguments);
        void RespondInvite(InvitationResponseArguments arguments);
        void RequestEntry(EntryRequestArguments arguments);
        void RespondRequestEntry(EntryResponseArguments arguments);
        void SendPrivateMessage(SendPrivateMessageArguments arguments);
        void AnnouncementAddCommand(AnnouncementAddArguments arguments);
        void AnnouncementDeleteCommand(AnnouncementDeleteArguments arguments);
        void UpdateMute(MutingArguments arguments);
        void Kick(KickingArguments arguments);
        void SendHelpRequest(GuildHelpRequestArguments arguments);
        void ReleaseHelpCooldown(ReleaseHelpCooldownArguments arguments);
        void AssignNewRole(RoleChangingArguments arguments);
        void RespondHelp(GuildHelpResponseArguments arguments);
        /// <summary>
        /// Its check, IsAbleToRevieveHelp, also takes no arguments.
        /// </summary>
        void RecieveHelp();
        void JoinOpenGuild(JoinOpenGuildArguments arguments);
        void FillSelfEnergyHelpRequest(FillSelfEnergyRequestArguments arguments);
        void RemoveGuild(GuildRemovementArguments arguments);
        void UpdatePreferences(UpdatePreferencesArguments arguments);
        void WipeHelps();
        void RequestFriendship(FriendshipRequestArguments args);
        void RespondRequestFriendship(FriendshipResponseArguments args);
        void SetFriends(FriendshipSetArguments args);
    }
}
