// The game's old-API social manager (SocialManager.Instance): the local user of the session type
// that signed the player in, the map being shown (own or a friend's) and the Facebook login flag.
public class SocialManager
{
	private static SocialManager sInstance;

	public static SocialManager Instance
	{
		get { return sInstance ?? (sInstance = new SocialManager()); }
	}

	private SocialManager()
	{
		MapState = MapSocialState.LOCAL_MAP;
	}

	/// <summary>The same user the session type signs in with (one user object for both APIs).</summary>
	public LocalUser LocalUser
	{
		get { return Locator.Container.Use<ISessionType>().LocalUser; }
	}

	public bool FBLoginInProgress { get; set; }

	public MapSocialState MapState { get; set; }

	public bool IsAtHome
	{
		get { return MapState == MapSocialState.LOCAL_MAP; }
	}
}
