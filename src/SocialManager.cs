// The game's social manager, old API (SocialManager.Instance) and service (ISocialManager) in one: the
// local user of the session type that signed the player in, the map being shown (own or another's), the
// Facebook login flag, the leaderboards, and the store's currency and price points.
using System.Collections.Generic;
using Guilds.Models;

public class SocialManager : ISocialManager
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

	public bool IsAtFriend
	{
		get { return MapState == MapSocialState.FRIEND_MAP; }
	}

	public event System.Action OnMapStateChanged;

	// No social network is signed in, so the friend list never changes.
	public event System.Action OnFriendsUpdate { add { } remove { } }

	private UserId mMapOwnerId;
	private UserId mNewMapOwnerId;

	/// <summary>Whose map is shown: the player's own until another's is applied.</summary>
	public UserId MapOwnerId
	{
		get { return mMapOwnerId.IsEmpty ? Config.Instance.UserId : mMapOwnerId; }
	}

	/// <summary>The owner of the map a room switch is loading; ApplyMapOwner makes it current once loaded.</summary>
	public void SetNewMapOwner(UserId newId)
	{
		mNewMapOwnerId = newId;
	}

	public void ApplyMapOwner(string mapOwnerId = null)
	{
		mMapOwnerId = mapOwnerId != null ? new UserId(mapOwnerId) : mNewMapOwnerId;
		MapSocialState state = MapOwnerId == Config.Instance.UserId ? MapSocialState.LOCAL_MAP : MapSocialState.FRIEND_MAP;
		if (state == MapState)
			return;
		MapState = state;
		if (OnMapStateChanged != null)
			OnMapStateChanged();
	}

	public CurrencyVO Currency { get; private set; }

	public List<PricepointVO> Pricepoints { get; private set; }

	public void LoadCurrency(System.Action onCurrencyLoaded)
	{
		LocalUser.GetCurrency(currency => { Currency = currency; onCurrencyLoaded(); });
	}

	public void GetPricepoints(System.Action onPricepointsLoaded)
	{
		LocalUser.GetPricepoints(pricepoints => { Pricepoints = pricepoints; onPricepointsLoaded(); });
	}

	public bool FriendsAreLoading
	{
		get { return LocalUser.FriendsAreLoading; }
	}

	/// <summary>Back to the player's own map.</summary>
	public void Reset()
	{
		mMapOwnerId = mNewMapOwnerId = UserId.Empty;
		MapState = MapSocialState.LOCAL_MAP;
	}

	public bool IsDisposed
	{
		get { return false; }
	}

	public void SetContainer(IServiceContainer container)
	{
	}

	public void OnContainerSet()
	{
	}
}
