/// <summary>
/// Plain data holder for a player's identifier, display name and two avatar URLs.
/// </summary>
public class GPGPlayerInfo
{
	public string avatarUrl;

	public string avatarUrlHiRes;

	public string name;

	public string playerId;
}
