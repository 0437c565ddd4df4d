// Guild commands over the shared logic: each runs the guild module's command
// "guild_<name>" (see mimevel/core/Executors.cs) with the arguments' properties.
using System.Collections.Generic;
using System.Linq;
using Common.SharedLogic;
using Guilds.Models.Services;
using Parsing;

namespace Guilds.SharedLogic
{
    /// <summary>
    /// Each public method names one guild command and passes it, with its arguments, to the
    /// inherited Execute. The two ways of joining a guild go through ExecuteWithGuild instead.
    /// </summary>
    public class GuildSharedLogicCommands : Common.SharedLogic.SharedLogicCommands, IGuildSharedLogicCommands
    {
        /// <summary>
        /// An entry into a guild also carries the guild joined, in its stored form as the guild
        /// directory last gave it (GuildService.StoredGuild).
        /// </summary>
        private void ExecuteWithGuild(string name, GuildEnterArguments args)
        {
            // The server time is set on the arguments before they are read, so Time is part of the
            // mapped output.
            args.Time = Use<ISharedController>().GetServerTimeNow();
            // Public properties accepted by ModelParser.ShouldMapProperty become the output, keyed
            // by property name; for example, the InvitingGuildId property becomes the key
            // InvitingGuildId.
            Dictionary<string, object> output = args.GetType().GetProperties().Where(ModelParser.ShouldMapProperty)
                .ToDictionary(p => p.Name, p => p.GetValue(args, null));
            // Added after the mapping, so it replaces any property also named Guild. The stored
            // guild is looked up by the inviting guild's id as text.
            output["Guild"] = ((GuildService)Use<IGuildService>()).StoredGuild(args.InvitingGuildId.ToString());
            // Sent straight to the shared controller rather than through Execute.
            Use<ISharedController>().OnAction(name, output, false);
        }

        public void TestCallCommand() { Execute("guild_wipe_helps"); }
        /// <summary>
        /// Commands without arguments pass only their name.
        /// </summary>
        public void BecomeHead() { Execute("guild_become_head"); }
        public void CreateGuild(GuildCreationArguments arguments) { Execute("guild_create_guild", arguments); }
        public void ChangeGuild(GuildChangeArguments arguments) { Execute("guild_change_guild", arguments); }
        public void LeaveGuild(GuildLeavingArguments arguments) { Execute("guild_leave_guild", arguments); }
        public void Invite(InvitationRequestArguments arguments) { Execute("guild_invite", arguments); }
        /// <summary>
        /// Accepting an invite joins a guild, so this command also carries the stored guild.
        /// </summary>
        public void RespondInvite(InvitationResponseArguments arguments) { ExecuteWithGuild("guild_respond_invite", arguments); }
        public void RequestEntry(EntryRequestArguments arguments) { Execute("guild_request_entry", arguments); }
        public void RespondRequestEntry(EntryResponseArguments arguments) { Execute("guild_respond_request_entry", arguments); }
        public void SendPrivateMessage(SendPrivateMessageArguments arguments) { Execute("guild_send_private_message", arguments); }
        public void AnnouncementAddCommand(AnnouncementAddArguments arguments) { Execute("guild_announcement_add", arguments); }
        public void AnnouncementDeleteCommand(AnnouncementDeleteArguments arguments) { Execute("guild_announcement_delete", arguments); }
        public void UpdateMute(MutingArguments arguments) { Execute("guild_update_mute", arguments); }
        public void Kick(KickingArguments arguments) { Execute("guild_kick", arguments); }
        public void SendHelpRequest(GuildHelpRequestArguments arguments) { Execute("guild_send_help_request", arguments); }
        public void ReleaseHelpCooldown(ReleaseHelpCooldownArguments arguments) { Execute("guild_release_help_cooldown", arguments); }
        public void AssignNewRole(RoleChangingArguments arguments) { Execute("guild_assign_new_role", arguments); }
        public void RespondHelp(GuildHelpResponseArguments arguments) { Execute("guild_respond_help", arguments); }
        public void RecieveHelp() { Execute("guild_recieve_help"); }
        /// <summary>
        /// Joining an open guild carries the stored guild in the same way.
        /// </summary>
        public void JoinOpenGuild(JoinOpenGuildArguments arguments) { ExecuteWithGuild("guild_join_open_guild", arguments); }
        public void FillSelfEnergyHelpRequest(FillSelfEnergyRequestArguments arguments) { Execute("guild_fill_self_energy_help_request", arguments); }
        public void RemoveGuild(GuildRemovementArguments arguments) { Execute("guild_remove_guild", arguments); }
        public void UpdatePreferences(UpdatePreferencesArguments arguments) { Execute("guild_update_preferences", arguments); }
        public void WipeHelps() { Execute("guild_wipe_helps"); }
        public void RequestFriendship(FriendshipRequestArguments args) { Execute("guild_request_friendship", args); }
        public void RespondRequestFriendship(FriendshipResponseArguments args) { Execute("guild_respond_request_friendship", args); }
        public void SetFriends(FriendshipSetArguments args) { Execute("guild_set_friends", args); }
    }
}
