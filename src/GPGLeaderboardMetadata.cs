/// <summary>
/// Plain data holder for a leaderboard's identifier, title, icon URL and ordering value.
/// </summary>
public class GPGLeaderboardMetadata
{
	public string title;

	public double order;

	public string leaderboardId;

	public string iconUrl;
}
