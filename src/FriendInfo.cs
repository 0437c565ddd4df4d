// FriendInfo: what the player model knows of one friend (the friend's id and the help on their map)
// and the gift/wish times with them (ms, as TimeProvider gives them; one wish and one free gift a day each way).
using System;
using Guilds.Models;

public class FriendInfo
{
    public const double DayMs = 24 * 60 * 60 * 1000.0;

    public FriendInfo(UserId userId)
    {
        UserId = userId;
        Help = new HelpInfo();
    }

    public UserId UserId { get; private set; }
    public HelpInfo Help { get; private set; }

    /// <summary>The gift the player last wished from this friend.</summary>
    public string LastWishGiftId { get; set; }
    public double LastWishTime { get; set; }
    public double LastFreeGiftTime { get; set; }
    /// <summary>When this friend last wished a gift from the player; 0 when answered or never.</summary>
    public double IncomingWishTime { get; set; }

    public long TimeTillNextWish()
    {
        return (long)Math.Max(0, LastWishTime + DayMs - TimeProvider.Instance.GetTime());
    }

    public bool CanSendWish()
    {
        return TimeTillNextWish() <= 0;
    }

    public bool CanSendFreeGiftByTime()
    {
        return TimeProvider.Instance.GetTime() >= LastFreeGiftTime + DayMs;
    }

    public bool IncomingWishActive()
    {
        return IncomingWishTime > 0 && TimeProvider.Instance.GetTime() < IncomingWishTime + DayMs;
    }
}
