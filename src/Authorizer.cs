// The game's sign-in front for the old boot: asks the container's session type (ISessionType) for a
// hybrid session - the stored one, a platform account's, or a new device world - and hands it to
// the caller once; SaveState keeps the session ids for the next start.
using System;
using Garsatia.SocialManagement;

public class Authorizer
{
    private ISessionReciever mReceiver;
    private Action<DLSession> mCallback;

    // The session receivers show their own dialogs through the container's dialog manager.
    public Authorizer(INativeDialogManager dialogManager)
    {
    }

    /// <summary>
    /// skipAuthentication (a return from a battle) lets the receiver hand back the session it holds
    /// without asking the platform again.
    /// </summary>
    public void GetSessionKey(Action<DLSession> callback, bool skipAuthentication)
    {
        Unsubscribe();
        mCallback = callback;
        mReceiver = Locator.Container.Use<ISessionType>().SessionReciever;
        mReceiver.OnHybridSessionReceived += OnHybridSessionReceived;
        mReceiver.CreateHybridSession(skipAuthentication);
    }

    public void SaveState()
    {
        Locator.Container.Use<ISessionType>().SaveState();
    }

    public void Uninit()
    {
        Unsubscribe();
        mCallback = null;
    }

    private void OnHybridSessionReceived(DLSession session)
    {
        mReceiver.OnHybridSessionReceived -= OnHybridSessionReceived;
        Action<DLSession> callback = mCallback;
        mCallback = null;
        if (callback != null)
            callback(session);
    }

    private void Unsubscribe()
    {
        if (mReceiver == null)
            return;
        mReceiver.OnHybridSessionReceived -= OnHybridSessionReceived;
        mReceiver.Uninit();
        mReceiver = null;
    }
}
