// The game's old-API social manager (SocialManager.Instance): the local user of the session type
// that signed the player in, the map being shown (own or a friend's), the Facebook login flag and the leaderboards.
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

	/// <summary>The last leaderboard reply of the server; null until one arrives.</summary>
	public AJSValue Leaderboards { get; private set; }

	private event System.Action LeaderboardsLoaded;
	private IServiceExecutor mExecutor;

	/// <summary>The boot hands over the executor the leaderboard requests go through.</summary>
	public void Init(IServiceExecutor executor, IPlayerModel playerModel)
	{
		if (mExecutor != null)
			mExecutor.OnLeaderboardsReceived -= OnLeaderboardsReceived;
		mExecutor = executor;
		mExecutor.OnLeaderboardsReceived += OnLeaderboardsReceived;
	}

	/// <summary>The callback runs each time leaderboards arrive; they are requested unless loaded and not forced.</summary>
	public void GetLeaderboards(System.Action onLeaderboardsLoaded, bool forceReload = false)
	{
		LeaderboardsLoaded -= onLeaderboardsLoaded;
		LeaderboardsLoaded += onLeaderboardsLoaded;
		if (Leaderboards != null && !forceReload)
			onLeaderboardsLoaded();
		else
			mExecutor.Execute(CustomService.Leaderboard, null);
	}

	public void UnsubscribeFromLeaderboardsLoadedEvent(System.Action onLeaderboardsLoaded)
	{
		LeaderboardsLoaded -= onLeaderboardsLoaded;
	}

	private void OnLeaderboardsReceived(AJSValue leaderboards)
	{
		Leaderboards = leaderboards;
		if (LeaderboardsLoaded != null)
			LeaderboardsLoaded();
	}

	public MapSocialState MapState { get; set; }

	public bool IsAtHome
	{
		get { return MapState == MapSocialState.LOCAL_MAP; }
	}
}
