/*
 * Drives Facebook sign-in and reconciles the Facebook account with the stored game session.
 * AuthenticateInSocialNetwork connects through LocalUser, then either finishes or asks
 * sessionReceiver for a hybrid session. The receiver overrides store sessions in KeyStorage,
 * update Config authorization, or link Facebook through SetHybrid. The failure handlers split on
 * build type: web builds request an application reload, and other builds log out of Facebook and
 * finish.
 */
using System;
using UnityEngine;
using Garsatia.Core;
using Garsatia.Core.Services.Social.Strategies;

public class FacebookPlatformAuthenticator : SocialPlatformAuthenticator
{

	public FacebookPlatformAuthenticator (IdStorage keyStorage, IServiceContainer container)
		: base(keyStorage, container)
	{
	}

	#region implemented abstract members of SocialPlatformAuthenticator

	public override void AuthenticateInSocialNetwork (bool skipAuthentication)
	{
		DebugLogs.D.Log("Social", "FacebookPlatformAuthenticator   |   AuthenticateInSocialNetwork  _container.Use<ISocialUser>() =  " + LocalUser);
		LocalUser.FacebookConnection (delegate(bool result, bool mixedFlow)
		{
			// If the connection fails, no ids are compared. Web builds reload and other builds
			// simply end the flow.
			if(!result)
			{
				if(Config.BuildTypeId == Garsatia.Core.Config.BuildType.Web) {
					CallApplicationNeedReload();
				} else {
					Finish();
				}
				
				return;
			}
				
			DebugLogs.D.Log("Social", "FacebookPlatformAuthenticator   |   _keyStorage[IdType.FACEBOOK].Id = " +  KeyStorage[IdType.FACEBOOK].Id);
			DebugLogs.D.Log("Social", "FacebookPlatformAuthenticator   |   _container.Use<ISocialUser>().FacebookId= " +  LocalUser.FacebookId);
			// If the Facebook id matches the stored one, the existing session stays valid.
			// Otherwise a hybrid session is requested for the current id.
			if(NewFbMatchsOldFb) {
				Finish();
			} else {
				sessionReceiver.GetHybrid(IdType.FACEBOOK, LocalUser.FacebookId, true);
			}
		});
	}

	bool NewFbMatchsOldFb {
		get{
			return KeyStorage[IdType.FACEBOOK].Id == LocalUser.FacebookId;
		}
	}

	/// <summary>
	/// Reading this always throws, so a path that needs a new-world key cannot be used with
	/// Facebook.
	/// </summary>
	protected override string NewWorldLocalaKey {
		get {
			throw new NotImplementedException ("Facebook have no business logic for creation new world");
		}
	}

	protected override void SessionReceiverGetHybridProcess (DLSession session)
	{
		DebugLogs.D.Log("Social", "FacebookPlatformAuthenticator, SessionReceiverGetHybridProcess | session = " + session);
		// A session whose SessionId differs from Config.UserHybridId belongs to another account,
		// so outside web builds the user is asked to relink. Otherwise the session is stored under
		// its social type, made the last id, and used for the config's authorization.
		if (!SessionMatchsOldSession (session) && Config.BuildTypeId != Garsatia.Core.Config.BuildType.Web) {
			CallRelinkFacebookDialog (session);
		} else {
			KeyStorage [session.SocialType] = session;
			KeyStorage.LastId = session.Id;
			
			Config.SetAuthorizationInfo (session.SessionId, session.AuthKey);
			Finish ();
		}
	}

	bool SessionMatchsOldSession (DLSession session)
	{
		return  session.SessionId == Config.UserHybridId;
	}

	/// <summary>
	/// The session is stored first. If it is a Facebook session with a SessionId,
	/// LinkFacebookToAccount then finishes instead of linking.
	/// </summary>
	protected override void SessionReceiverCreateHybridProcess (DLSession session)
	{
		DebugLogs.D.Log("Social", "FacebookPlatformAuthenticator, SessionReceiverCreateHybridProcess    |   session.SocialType  = " + session.SocialType);
		KeyStorage[session.SocialType] = session;
		LinkFacebookToAccount();
	}

	/// <summary>
	/// Linking succeeded. A Facebook entry is recorded from the user's FacebookId and the config's
	/// AuthKey and UserHybridId.
	/// </summary>
	protected override void SessionReceiverSetHybridProcess ()
	{
		DebugLogs.D.Log("Social", "FacebookPlatformAuthenticator, SessionReceiverSetHybridProcess ");
		KeyStorage[IdType.FACEBOOK] = new DLSession(LocalUser.FacebookId, Config.AuthKey, Config.UserHybridId, IdType.FACEBOOK);
		Finish();
	}

	protected override void ServerEmptyWorldProcess (IdType type, string id)
	{
		DebugLogs.D.Log("Social", "FacebookPlatformAuthenticator, ServerEmptyWorldProcess    |   id = " + id + "    _container.Use<IConfig> ().BuildTypeId = " + _container.Use<IConfig> ().BuildTypeId);
		// When no world exists for the id, web builds create a hybrid for the Facebook id and
		// other builds try to link.
		if (Config.BuildTypeId == Garsatia.Core.Config.BuildType.Web) {
			sessionReceiver.CreateHybrid (IdType.FACEBOOK, LocalUser.FacebookId, true);
		} else {
			LinkFacebookToAccount ();
		}
	}

	public void LinkFacebookToAccount ()
	{
		DebugLogs.D.Log("Social", "LinkFacebookToAccount   |  _container.Use<IConfig>().BuildTypeId = " +  _container.Use<IConfig>().BuildTypeId);
		// Linking happens only when a FacebookId is known and no Facebook SessionId is stored yet.
		// If either test fails, the flow just finishes.
		if (!string.IsNullOrEmpty (LocalUser.FacebookId) && string.IsNullOrEmpty (KeyStorage [IdType.FACEBOOK].SessionId)) {
			sessionReceiver.SetHybrid (LocalUser.FacebookId, IdType.FACEBOOK);
			DebugLogs.D.Log("Social", "LinkFacebookToAccount: " + Config.UserHybridId + " " + Config.AuthKey);
		} else {
			Finish ();
		}
	}

	
	protected override void OnSetHybridCancelled(ATask task)
	{
		DebugLogs.D.LogWarning("Social", "Failed to link FB account to the world. Drop out user hybrid");
		// Web builds treat a cancellation as a failure.
		if (Config.BuildTypeId == Garsatia.Core.Config.BuildType.Web) {
			OnSetHybridFailed(task);
		} else {
			LocalUser.LogoutFacebook();
			Finish();
		}
	}
	
	protected override void OnSetHybridFailed(ATask task)
	{
		DebugLogs.D.LogWarning("Social", "Failed to link FB account to the world. Logging out of fb.");
		if (Config.BuildTypeId == Garsatia.Core.Config.BuildType.Web) {
			// Stored ids are wiped before the reload.
			KeyStorage.Clear();
			CallApplicationNeedReload();
		} else {
			LocalUser.LogoutFacebook();
			Finish();
		}
	}

	/// <summary>
	/// On web this reloads without clearing KeyStorage.
	/// </summary>
	protected override void OnAuthFailed ()
	{
		if (Config.BuildTypeId == Garsatia.Core.Config.BuildType.Web) {
			CallApplicationNeedReload();
		} else {
			LocalUser.LogoutFacebook ();
			Finish ();
		}
	}

	#endregion
}
