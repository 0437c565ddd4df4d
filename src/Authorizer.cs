// The game's authorizer (old API): gets the hybrid session through the session type - the platform
// login, or the device's world, created on the server when none is stored - and saves it.
using System;
using Garsatia.SocialManagement;

public class Authorizer
{
	private Action<DLSession> mOnSession;
	private ISessionReciever mReceiver;

	public Authorizer(INativeDialogManager _dialogManager)
	{
		// The session receivers show their own dialogs.
	}

	private ISessionType Session
	{
		get { return Locator.Container.Use<ISessionType>(); }
	}

	public void GetSessionKey(Action<DLSession> _onSession, bool _skipAuthentication)
	{
		mOnSession = _onSession;
		mReceiver = Session.SessionReciever;
		mReceiver.OnHybridSessionReceived -= SessionReceived;
		mReceiver.OnHybridSessionReceived += SessionReceived;
		mReceiver.CreateHybridSession(_skipAuthentication);
	}

	private void SessionReceived(DLSession _session)
	{
		mReceiver.OnHybridSessionReceived -= SessionReceived;
		Action<DLSession> onSession = mOnSession;
		mOnSession = null;
		if (onSession != null)
			onSession(_session);
	}

	public void SaveState()
	{
		Session.SaveState();
	}

	public void Uninit()
	{
		mOnSession = null;
		if (mReceiver == null)
			return;
		mReceiver.OnHybridSessionReceived -= SessionReceived;
		mReceiver.Uninit();
		mReceiver = null;
	}
}
