/// <summary>
/// Plain data holder for one leaderboard score entry: leaderboard and player ids, rank, value,
/// formatted text, avatar URLs and write time.
/// </summary>
public class GPGScore
{
	public string leaderboardId;

	public double rank;

	public double writeTimestamp;

	public string avatarUrl;

	public string avatarUrlHiRes;

	public string formattedRank;

	public double value;

	public string playerId;

	public string formattedScore;

	public string displayName;
}
