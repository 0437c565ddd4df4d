// Guild member menu actions: the drop-down ids GuildMemberScrollElementMediator switches on (2 role, 3 kick, 4 mute, 5 unmute, 6 friendship).
public enum EGuildDialogAction
{
    CHANGE_ROLE = 2,
    EXCLUDE = 3,
    MUTE = 4,
    UNMUTE = 5,
    INVITE_FRIEND = 6
}
