/*
 * Authenticates the local user through Facebook and turns the outcome into a session handed to the
 * base class. If the stored Facebook session's id matches the current Facebook id, that session is
 * reused. Otherwise a hybrid request goes to the server. A "null" reply creates a new world and
 * then links it to the Facebook account. An "auth_failed" error asks for an application reload.
 * Any other reply builds a new session from its uid and key.
 */
using System;

public class WebSessionReceiver : CommonSessionReceiver
{
	/// <summary>
	/// Set true when a session is requested and cleared at the end of the auth callback, so a
	/// callback that finds it false came without a fresh request.
	/// </summary>
	private bool _socialRequested;

	public WebSessionReceiver(IdStorage keyStorage, Action<string> onServerError, Container container)
		: base(keyStorage, onServerError, container, null)
	{
	}

	public override void CreateHybridSession(bool skipAuthentication)
	{
		_socialRequested = true;
		Use<ISessionType>().LocalUser.AuthenticateInFacebook(delegate(bool result, bool mixedFlow)
		{
			// Results that arrive before the base receiver is initialized are dropped.
			if (!_initialized)
			{
				return;
			}
			if (!result)
			{
				InvokeApplicationNeedReload();
				return;
			}
			// On a callback without a fresh request, a changed Facebook id asks for a reload.
			if (!_socialRequested)
			{
				DLSession dLSession = _keyStorage[IdType.FACEBOOK];
				if (dLSession.Id != Use<ISessionType>().LocalUser.FacebookId)
				{
					InvokeApplicationNeedReload();
				}
			}
			DLSession storedSession = _keyStorage[IdType.FACEBOOK];
			if (storedSession.Id == Use<ISessionType>().LocalUser.FacebookId)
			{
				base.CallReceived(_keyStorage[IdType.FACEBOOK]);
			}
			else
			{
				JSONLoader loader = new JSONLoader(Use<IConfig>().Factory);
				AuthLoaderTask authLoaderTask = new AuthLoaderTask(loader, Use<ISessionType>().LocalUser.FacebookId, base.Container);
				authLoaderTask.GetHybridRequest(true);
				// Handlers are attached before Start so a quick completion is not missed.
				authLoaderTask.OnComplete += delegate(ATask t)
				{
					bool isEmptyWorld = false;
					// A raw body of the literal text "null" means the server holds no world for
					// this Facebook id.
					if (loader.RawData == "null")
					{
						DebugLogs.D.Log("Loading", "is empty world");
						isEmptyWorld = true;
					}
					if (isEmptyWorld)
					{
						// LinkFacebookToAccount is passed as the follow-up step for the newly
						// created world.
						CreateNewWorld(IdType.FACEBOOK, Use<ISessionType>().LocalUser.FacebookId, LinkFacebookToAccount);
					}
					else if (loader.Data.HasProperty("error_code") && loader.Data.GetProperty("error_code").AsString == "auth_failed")
					{
						DebugLogs.D.LogWarning("Social", "Facebook login failed");
						InvokeApplicationNeedReload();
					}
					else
					{
						string sessionId = loader.Data.GetProperty("uid").AsString;
						string authKey = loader.Data.GetProperty("key").AsString;
						DLSession sessionData = new DLSession(Use<ISessionType>().LocalUser.FacebookId, authKey, sessionId, IdType.FACEBOOK);
						base.CallReceived(sessionData);
					}
				};
				authLoaderTask.OnCancel += OnCancel;
				authLoaderTask.Start();
			}
			_socialRequested = false;
		});
	}

	private void LinkFacebookToAccount(DLSession session, Action onSuccess)
	{
		// Develop builds skip the server link and report success straight away.
		if (base.Container.Use<IConfig>().BuildTypeId == Garsatia.Core.Config.BuildType.Develop)
		{
			onSuccess();
			return;
		}
		JSONLoader loader = new JSONLoader(Use<IConfig>().Factory);
		AuthLoaderTask authLoaderTask = new AuthLoaderTask(loader, Use<ISessionType>().LocalUser.FacebookId, base.Container);
		DebugLogs.D.Log("Social", "LinkFacebookToAccount: " + session.SessionId);
		authLoaderTask.SetHybridRequest(session.SessionId, session.AuthKey, true);
		authLoaderTask.OnComplete += delegate(ATask t)
		{
			// Any error_code in the reply counts as a failed link, whatever its value.
			if (loader.Data.HasProperty("error_code"))
			{
				DebugLogs.D.Log("Social", ">> Error link FB: " + loader.Data.GetProperty("error_code"));
				LinkFacebookFail(t);
			}
			else
			{
				DebugLogs.D.Log("Social", "> Facebook account linked");
				onSuccess();
			}
		};
		authLoaderTask.OnCancel += LinkFacebookFail;
		authLoaderTask.Start();
	}

	private void LinkFacebookFail(ATask task)
	{
		DebugLogs.D.Log("Social", "Failed to link FB account to the world. Drop out user hybrid");
		// Clears every stored key, not only the Facebook entry, before cancelling.
		_keyStorage.Clear();
		OnCancel(task);
	}
}
