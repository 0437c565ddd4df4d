/*
 * Base for platform authenticators: a subclass runs the sign-in in AuthenticateInSocialNetwork and
 * reports back through four events, which the protected Call helpers and Finish raise.
 * AuthenticateTask calls Init, attaches its handlers, then starts authentication. The constructor
 * stores neither argument, so a subclass keeps what it needs itself.
 */
namespace Garsatia.SocialManagement
{
    using System;

    public abstract class ASocialPlatformAuthenticator : ISocialPlatformAuthenticator, IDisposable
    {
        protected ASocialPlatformAuthenticator(IdStorage keyStorage, IServiceContainer container)
        {
        }

        public abstract void AuthenticateInSocialNetwork(bool skipAuth);
        /// <summary>
        /// Raises OnApplicationNeedReload only if a handler is attached; with none the call does
        /// nothing.
        /// </summary>
        protected void CallApplicationNeedReload()
        {
            if (this.OnApplicationNeedReload != null)
            {
                this.OnApplicationNeedReload();
            }
        }

        protected void CallRelinkFacebookDialog(DLSession session)
        {
            if (this.OnRelinkFacebook != null)
            {
                this.OnRelinkFacebook(session);
            }
        }

        protected void CallShowWorldSelectionDialog(string message)
        {
            if (this.OnShowWorldSelectionDialog != null)
            {
                this.OnShowWorldSelectionDialog(message);
            }
        }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Needs no null check: OnComplete starts with an empty delegate that outside code cannot
        /// unsubscribe.
        /// </summary>
        protected void Finish()
        {
            this.OnComplete();
        }

        public abstract void Init();
        protected abstract void ServerEmptyWorldProcess(IdType type, string id);
        protected abstract void SessionReceiverCopyWorldProcess(string id, DLSession typeFrom, DLSession typeTo);
        protected abstract void SessionReceiverCreateHybridProcess(DLSession session);
        protected abstract void SessionReceiverGetHybridProcess(DLSession session);
        protected abstract void SessionReceiverSetHybridProcess();

        public event Action OnApplicationNeedReload;

        public event Action OnComplete = delegate {
        };

        public event Action<DLSession> OnRelinkFacebook;

        public event Action<string> OnShowWorldSelectionDialog;
    }
}
