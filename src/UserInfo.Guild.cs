// User info model, its guild side and invite cooldown (a piece apart so that
// the ids in Guilds.Models build before the guild models do).
using System;
using Guilds.Models;

public partial class UserInfo
{
    public IGuildInfo GuildInfo { get; set; }
    public GuildMemberInfo GuildMemberInfo { get; set; }

    /// <summary>Seconds left before this user may be invited again: last invite date plus the interval, less server time.</summary>
    public long InviteTimeRemain(IPlayerModel player, CommonDataDefinition commonDef)
    {
        long last = player.GetFriendInviteDate(this);
        if (last <= 0)
            return 0;
        long now = (long)Locator.SharedController.GetServerTimeNow();
        return Math.Max(0, last + commonDef.FriendInviteInterval - now);
    }
}
