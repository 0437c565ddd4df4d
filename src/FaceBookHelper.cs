/*
 * Facebook helper service. It records which friend ids were invited and runs Facebook login and
 * permission requests. The shared FBLoginInProgress flag on SocialManager keeps the two requests
 * from overlapping.
 */
using System;
using System.Collections.Generic;

internal class FacebookHelper : ServiceBase, IFaceBookHelper
{
	readonly List<string> _invitedFriendsIds = new List<string>();

	public FacebookHelper() { }

	public void SetFriendAsInvited(string id)
	{
		// The membership check keeps each id at most once; Contains makes each check a linear
		// scan.
		if (!IsFriendInvited(id))
		{
			_invitedFriendsIds.Add(id);	
		}
	}

	public bool IsFriendInvited(string id)
	{
		return _invitedFriendsIds.Contains(id);
	}

    public void Connect(Action<ReloadResaon, bool> reloadCallback)
	{
		// While any login or permission request is pending, the call returns at once and
		// reloadCallback is never invoked.
		if (SocialManager.Instance.FBLoginInProgress)
		{
			return;
		}
		SocialManager.Instance.FBLoginInProgress = true;

		Use<ISocialUser>().AuthenticateInFacebook(delegate(bool _result, bool mixedFlow)
		{
			// The flag is cleared before the caller's callback runs, so that callback can start a
			// new request.
			SocialManager.Instance.FBLoginInProgress = false;

			DebugLogs.D.Log("Social", "Facebook login callback invoked, login result = " + _result);	

			if (reloadCallback != null) 
			{
				reloadCallback(ReloadResaon.FacebookConnected, _result);
			}
		});
	}

	public bool RequereNewPermissions()
	{
		// True only when logged in to Facebook and at least one permission is still missing; false
		// when logged out.
		return Use<ISocialUser>().AuthenticatedInFacebook && !Use<ISocialUser>().IsAllPermissionGranted();
	}

    public void CheckPermissions(Action<ReloadResaon, bool> callback)
	{
		DebugLogs.D.Log("Social", "FacebookHelper.CheckPermissions");

		if (SocialManager.Instance.FBLoginInProgress)
		{
			return;
		}
		SocialManager.Instance.FBLoginInProgress = true;

       Use<ISocialUser>().RequestNewPermissionInFacebook(delegate(bool result, bool permissionChanged)
		{
			SocialManager.Instance.FBLoginInProgress = false;
			DebugLogs.D.Log("Social", "FacebookHelper.Facebook new permission callback invoked, result = " + result + ", permissionChanged=" + permissionChanged);

			if (callback != null) 
			{
				// Passes permissionChanged, not result, so the caller reloads only when the
				// granted permissions really changed.
				callback(ReloadResaon.FacebookNewPermission, permissionChanged);
			}
		});
	}
}
