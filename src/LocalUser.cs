// Stand-in for the game's platform local user (old API): the player's Game Center / Play Games /
// Amazon and Facebook accounts. Nobody is signed in on this machine: each login is answered as
// cancelled, and the ids fall back to the device's own id, so the device world is used.
using System;
using UnityEngine;

public abstract class LocalUser
{
	protected bool mGameCenterAuthenticated;
	protected bool mFacebookAuthenticated;

	/// <summary>The link code of the platform account ("GGS", "AMAZON", ...).</summary>
	protected abstract string PlatformCode { get; }

	public virtual bool AuthenticatedInGameCenter { get { return mGameCenterAuthenticated; } }

	public virtual bool AuthenticatedInFacebook { get { return mFacebookAuthenticated; } }

	public virtual string SocialCode { get { return AuthenticatedInGameCenter ? PlatformCode : "DEV"; } }

	// No platform account is signed in, so the id is always the device's.
	public virtual string id { get { return SystemInfo.deviceUniqueIdentifier; } }

	public string SocialId { get { return id; } }

	public virtual string FacebookId { get { return string.Empty; } }

	public virtual string userName { get { return string.Empty; } }

	public virtual void AuthenticateInGameCenter(Action<bool> _callback)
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

	public virtual void LogoutFacebook()
	{
		mFacebookAuthenticated = false;
	}

	public virtual void UnInit()
	{
	}
}
