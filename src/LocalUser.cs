// Platform local user, the ISocialUser of the session type: the player's
// Game Center / Play Games / Amazon and Facebook accounts and their friends. Nobody is signed in on
// this machine: each login is answered as cancelled, no friends load, and the ids fall back to the
// device's own id, so the device world is used.
using System;
using System.Collections.Generic;
using System.Linq;
using Guilds.Models;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public abstract class LocalUser : ServiceBase, ISocialUser
{
	protected bool mGameCenterAuthenticated;
	protected bool mFacebookAuthenticated;
	private Dictionary<SocialLinkId, UserInfo> mFriends = new Dictionary<SocialLinkId, UserInfo>();

	protected LocalUser()
	{
	}

	protected LocalUser(IServiceContainer container) : base(container)
	{
	}

	/// <summary>The platform's own network (GGS, AMAZON, ...), the code used once signed in to it.</summary>
	protected abstract SocialNetwork PlatformNetwork { get; }

	public virtual bool AuthenticatedInGameCenter { get { return mGameCenterAuthenticated; } }

	public virtual bool AuthenticatedInFacebook { get { return mFacebookAuthenticated; } }

	// The game's own account signs in only through the server, never here.
	public bool AuthenticatedInDragonsWorld { get { return false; } }

	public virtual SocialNetwork SocialCode { get { return AuthenticatedInGameCenter ? PlatformNetwork : SocialNetwork.DEV; } }

	// No platform account is signed in, so the id is the device's.
	public virtual string id { get { return SystemInfo.deviceUniqueIdentifier; } }

	public string SocialId { get { return id; } }

	public SocialLinkId SocialLinkId { get { return new SocialLinkId(id, SocialCode); } }

	public virtual string FacebookId { get { return string.Empty; } }

	public virtual string AccessToken { get { return string.Empty; } }

	public virtual string userName { get { return string.Empty; } }

	public string gender { get { return string.Empty; } }

	public bool isFriend { get { return false; } }

	public UserState state { get { return AuthenticatedInGameCenter ? UserState.Online : UserState.Offline; } }

	public virtual Texture2D image { get { return null; } }

	public List<SocialNetwork> socials
	{
		get
		{
			List<SocialNetwork> list = new List<SocialNetwork>();
			if (AuthenticatedInGameCenter) list.Add(PlatformNetwork);
			if (AuthenticatedInFacebook) list.Add(SocialNetwork.FB);
			return list;
		}
	}

	public Dictionary<SocialLinkId, UserInfo> Friends { get { return mFriends; } }

	public bool CanInviteFriends { get { return AuthenticatedInGameCenter || AuthenticatedInFacebook; } }

	public bool FriendsAreAvailable { get { return mFriends.Count > 0; } }

	public bool FriendsAreLoading { get { return false; } }

	public virtual void AuthenticateInGameCenter(Action<bool> _callback, bool _loginTimeoutCheck = false)
	{
		// The platform's sign-in answers cancelled.
		mGameCenterAuthenticated = false;
		_callback(false);
	}

	public virtual void SilentAuth()
	{
	}

	public virtual void AuthenticateInFacebook(Action<bool, bool> _callback)
	{
		mFacebookAuthenticated = false;
		_callback(false, false);
	}

	public virtual void ResumeSessionInFacebook(Action<bool, bool> _callback)
	{
		// No stored Facebook session to resume.
		_callback(mFacebookAuthenticated, false);
	}

	public void FacebookConnection(Action<bool, bool> _callback)
	{
		if (AuthenticatedInFacebook)
			ResumeSessionInFacebook(_callback);
		else
			AuthenticateInFacebook(_callback);
	}

	public bool IsAllPermissionGranted()
	{
		return AuthenticatedInFacebook;
	}

	public void RequestNewPermissionInFacebook(Action<bool, bool> _callback)
	{
		AuthenticateInFacebook(_callback);
	}

	public virtual void LogoutFacebook()
	{
		mFacebookAuthenticated = false;
		CleanFriendList(SocialNetwork.FB);
	}

	public void LogoutGC(Action<bool> _callback)
	{
		mGameCenterAuthenticated = false;
		CleanFriendList(PlatformNetwork);
		_callback(true);
	}

	public void CheckAuthorized(Action<bool> _authStateChecked)
	{
		_authStateChecked(AuthenticatedInGameCenter || AuthenticatedInFacebook);
	}

	// The platform account cannot change while none is signed in.
	public bool IsGcAccountChanged()
	{
		return false;
	}

	public void SaveCurrentId()
	{
		// Called after a platform sign-in succeeds, which does not happen here: nothing to save.
	}

	public void UpdatePlayerName()
	{
		// The player's name comes from a platform account; with none signed in it stays as it is.
	}

	public void DismissDialogs()
	{
	}

	public void ClearFriends()
	{
		mFriends.Clear();
	}

	public void SetFriendsNewInstance()
	{
		mFriends = new Dictionary<SocialLinkId, UserInfo>();
	}

	public void CleanFriendList(SocialNetwork _socialType)
	{
		foreach (SocialLinkId key in mFriends.Keys.Where(k => k.SocialNetwork == _socialType).ToList())
			mFriends.Remove(key);
	}

	public bool IsFriend(SocialLinkId _socialLinkId)
	{
		return mFriends.ContainsKey(_socialLinkId);
	}

	public bool IsFriend(UserId _hybridId)
	{
		UserInfo info;
		return TryFindFriend(_hybridId, out info);
	}

	public bool TryFindFriend(UserId _hybridId, out UserInfo _userInfo)
	{
		_userInfo = mFriends.Values.FirstOrDefault(f => f.UserId.Equals(_hybridId));
		return _userInfo != null;
	}

	public void InviteFriends(SocialLinkId _friendLinkId, string _name, Action _onInviteFriendsComplete = null)
	{
		DebugLogs.D.Log("Social", "No invite to " + _name + ": not signed in to " + _friendLinkId.SocialNetwork);
	}

	public void InviteFriends(Action _onInviteFriendsComplete = null, bool _forceGCInvite = false)
	{
		DebugLogs.D.Log("Social", "No invite: not signed in");
	}

	public void ReportFriendInvites()
	{
		// Invites are only sent while signed in, so there are none to report.
	}

	public void GetGameCenterFriends(Action<List<IUserProfile>> _onFriendsLoaded)
	{
		_onFriendsLoaded(new List<IUserProfile>());
	}

	public void GetFacebookFriends(Action<List<IUserProfile>> _onFriendsLoaded)
	{
		_onFriendsLoaded(new List<IUserProfile>());
	}

	public void GetCurrency(Action<CurrencyVO> _onCurrencyLoaded)
	{
		// Facebook's payment currency is known only to a signed-in Facebook user.
		_onCurrencyLoaded(null);
	}

	public void GetPricepoints(Action<List<PricepointVO>> _onPricepointsLoaded)
	{
		_onPricepointsLoaded(new List<PricepointVO>());
	}

	public void OpenUrl(string _url)
	{
		Application.OpenURL(_url);
	}

	public void OpenFAQUrl()
	{
		OpenUrl("http://forum.example/showthread.php?faq-int");
	}

	public void OpenForumUrl()
	{
		OpenUrl("http://forum.example/");
	}

	public void OpenMoreGamesUrl()
	{
		OpenUrl("http://static.gamestudio.example/");
	}

	public void OpenFanPageUrl()
	{
		OpenUrl(Use<IConfig>().FacebookAppLink);
	}

	public void Uninit()
	{
		UnInit();
	}

	public virtual void UnInit()
	{
	}
}
