// Service ids: each carries its server route name (MessageAttribute),
// which is also the name Execute takes as a string.
public enum CustomService
{
    [Message("payment")]
    Payment,
    [Message("ad_reward")]
    AdReward,
    [Message("player_info")]
    PlayerInfo,
    [Message("leaderboard")]
    Leaderboard,
}
