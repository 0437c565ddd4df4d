// User info model: another player as the info service and the friend list
// know them (id, name, level, tokens, avatar, network). Its guild side is in UserInfo.Guild.cs.
using Guilds.Models;
using Parsing;

public partial class UserInfo : INotifyingEntity, IDelayedLoadable
{
    public UserId UserId { get; set; }
    public string UserName { get; set; }
    public int Level { get; set; }
    public int TokenCount { get; set; }
    public string PhotoUrl { get; set; }
    public SocialNetwork SocialNetwork { get; set; }
    public bool IsPlayingGame { get; set; }
    public bool Loaded { get; set; }
}
