/// <summary>
/// Four leaderboard scopes: global all-time, week and day, plus friends all-time.
/// </summary>
public enum LeaderboardScope
{
	GlobalAllTime,
	GlobalWeek,
	GlobalDay,
	FriendsAllTime,
}
