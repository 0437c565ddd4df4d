/*
 * Abstract base for session receivers: subclasses call CallReceived to raise
 * OnHybridSessionReceived with a DLSession, ClearCallbacks drops every subscriber, and each
 * subclass implements session creation, teardown and task cancellation.
 */
namespace Garsatia.SocialManagement {
    using System;

    public abstract class AHybridSessionReceiver : ServiceBase, ISessionReciever {

        public event Action<DLSession> OnHybridSessionReceived;

        protected void CallReceived(DLSession session) {
            if (OnHybridSessionReceived != null) OnHybridSessionReceived(session);
        }

        protected void ClearCallbacks()
        {
            OnHybridSessionReceived = null;
        }
        protected AHybridSessionReceiver(IServiceContainer container) : base(container)
        {

        }

        public abstract void CreateHybridSession(bool skipAuthentication);
        public abstract void Uninit();
        public abstract void OnCancel(ATask task);
    }
}
