// Stand-in for the game's FriendInfo: what the player model knows of one friend (the friend's id and the help on their map).
using Guilds.Models;

public class FriendInfo
{
    public FriendInfo(UserId userId)
    {
        UserId = userId;
        Help = new HelpInfo();
    }

    public UserId UserId { get; private set; }
    public HelpInfo Help { get; private set; }
}
