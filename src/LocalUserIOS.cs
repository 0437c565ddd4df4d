/*
 * Connects the iOS local user to two sign-in services. Game Center supplies the user id, the
 * avatar and the social code, and Facebook supplies the access token and the Facebook id. Either
 * service can provide the display name and a friend list. Every call is forwarded to one of the
 * two providers built in the constructor. When a provider is not signed in, each property falls
 * back to a fixed value such as an empty string, null or the device identifier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LocalUserIOS : LocalUser
{
	private GameCenterProvider mGameCenterProvider;
	private FacebookProvider mFacebookProvider;

	public LocalUserIOS() : base()
	{
		mGameCenterProvider = new GameCenterProvider(GameCenterReceiver.Instance);
		mFacebookProvider = new FacebookProvider(FacebookReceiver.Instance);
		// Hooks CleanFriendList to the provider's logout event, so it runs whenever the user logs
		// out of Facebook.
		mFacebookProvider.mUserLoggedOutOfFacebook += CleanFriendList;
	}

	public override void AuthenticateInGameCenter(Action<bool> _callback)
	{
		mGameCenterProvider.Authenticate(_callback);
	}

	public override void AuthenticateInFacebook(Action<bool, bool> _callback)
	{
		// The false flag marks a normal login; RequestNewPermissionInFacebook calls the same
		// method with true.
		mFacebookProvider.Authenticate(_callback, false);
	}

	public override void ResumeSessionInFacebook(Action<bool, bool> _callback)
	{
		mFacebookProvider.TryResumeSession(_callback);
	}

	public override void UnInit ()
	{
	}

	/// <summary>
	/// "GC" only while Game Center is authenticated, otherwise "DEV".
	/// </summary>
	public override string SocialCode { get { return (AuthenticatedInGameCenter) ? "GC" : "DEV"; } }

	public override bool AuthenticatedInGameCenter { get { return mGameCenterProvider.Authenticated; } }

	public override bool AuthenticatedInFacebook  { get { return mFacebookProvider.Authenticated; } }

	public override string userName
	{
		get
		{
			// The Facebook name wins only when signed in and non-empty; otherwise the Game Center
			// name is used, else an empty string.
			if (AuthenticatedInFacebook && !string.IsNullOrEmpty(mFacebookProvider.UserName))
				return mFacebookProvider.UserName;
			if (AuthenticatedInGameCenter)
				return mGameCenterProvider.GetUserName();
			return string.Empty;
		}
	}

	public override string FacebookId
	{
		get
		{
			string ret = string.Empty;
			if (mFacebookProvider.Authenticated)
			{
				ret = mFacebookProvider.UserId;
			}
			return ret;
		}
	}

	public override string id
	{
		get
		{
			if (mGameCenterProvider.Authenticated)
				return mGameCenterProvider.GetUserId();

			// Without Game Center the device's unique identifier is returned, so the value changes
			// once the user signs in to Game Center.
			return SystemInfo.deviceUniqueIdentifier;
		}
	}

	public override Texture2D image
	{
		
		get 
		{

			if(mGameCenterProvider.Authenticated)
				return mGameCenterProvider.GetUserAvatar();


			return null;

		}
	}

	public override void InviteFriends(string _friendId, string _name, Action _onInviteFriendsComplete = null)
	{
		// Routed by the friend's social type; only the Game Center path receives the completion
		// callback.
		if (Friends[_friendId].SocialType == SocialPlatform.FACEBOOK)
		{
			mFacebookProvider.InviteFriend(_friendId, _name);
		}
		else
		{
			mGameCenterProvider.InviteFriend(_onInviteFriendsComplete, _friendId, _name);
		}
	}

	public override void InviteFriends(Action _onInviteFriendsComplete = null, bool _forceGCInvite = false)
	{
		// With Facebook signed in, the invite goes through Facebook unless _forceGCInvite is set;
		// empty id and name pass no specific friend.
		if (mFacebookProvider.Authenticated && !_forceGCInvite)
		{
			mFacebookProvider.InviteFriend(string.Empty, string.Empty);
		}
		else
		{
			mGameCenterProvider.InviteFriend(_onInviteFriendsComplete, string.Empty, string.Empty);
		}
	}

	public override void GetGameCenterFriends(Action<List<IUserProfile>> _onFriendsLoaded)
	{
		mGameCenterProvider.GetFriends(_onFriendsLoaded);
	}

	public override void GetFacebookFriends(Action<List<IUserProfile>> _onFriendsLoaded)
	{
		mFacebookProvider.GetFriends(_onFriendsLoaded);
	}

	public override void LogoutFacebook()
	{
		mFacebookProvider.LogOut();
	}

	public override bool IsAllPermissionGranted ()
	{
		bool enabled = mFacebookProvider.IsAllPermissionGranted();
		D.Log("LocalUserIOS.IsAllPermissionGranted, result=" + enabled);
		return enabled;
	}

	public override void RequestNewPermissionInFacebook(Action<bool,  bool> callback)
	{
		mFacebookProvider.Authenticate(callback, true);
	}

	/// <summary>
	/// Empty string whenever Facebook is not authenticated.
	/// </summary>
	public override string AccessToken {get {if(mFacebookProvider.Authenticated) return mFacebookProvider.AccessToken; else return string.Empty;}}
}
