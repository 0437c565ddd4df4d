// Platform sign-in strategy: signs in to the platform's account (Game Center,
// Play Games, Amazon, Microsoft) and takes, links or chooses the world stored for it.
using Garsatia.SocialManagement;

namespace Garsatia.Core.Services.Social.Strategies
{
    public abstract class SocialPlatformAuthenticator : ASocialPlatformAuthenticator
    {
        protected readonly IServiceContainer _container;
        protected ISessionReceiver sessionReceiver;

        protected SocialPlatformAuthenticator(IdStorage keyStorage, IServiceContainer container)
            : base(keyStorage, container)
        {
            KeyStorage = keyStorage;
            _container = container;
        }

        protected IdStorage KeyStorage { get; private set; }

        protected ISocialUser LocalUser
        {
            get { return _container.Use<ISocialUser>(); }
        }

        protected IConfig Config
        {
            get { return _container.Use<IConfig>(); }
        }

        /// <summary>Locale key of the question asked when the account's world and the device's world differ.</summary>
        protected abstract string NewWorldLocalaKey { get; }

        public override void Init()
        {
            sessionReceiver = _container.Use<ISessionReceiver>();
            sessionReceiver.OnHandleEmptyWorld += ServerEmptyWorldProcess;
            sessionReceiver.OnAuthFailed += OnAuthFailed;
            sessionReceiver.OnSetHybridCancelled += OnSetHybridCancelled;
            sessionReceiver.OnSetHybridFailed += OnSetHybridFailed;
            sessionReceiver.OnCreateHybrid += SessionReceiverCreateHybridProcess;
            sessionReceiver.OnGetHybrid += SessionReceiverGetHybridProcess;
            sessionReceiver.OnSetHybrid += SessionReceiverSetHybridProcess;
            sessionReceiver.OnCopyWorld += SessionReceiverCopyWorldProcess;
        }

        public override void Dispose()
        {
            if (sessionReceiver == null)
                return;
            sessionReceiver.OnHandleEmptyWorld -= ServerEmptyWorldProcess;
            sessionReceiver.OnAuthFailed -= OnAuthFailed;
            sessionReceiver.OnSetHybridCancelled -= OnSetHybridCancelled;
            sessionReceiver.OnSetHybridFailed -= OnSetHybridFailed;
            sessionReceiver.OnCreateHybrid -= SessionReceiverCreateHybridProcess;
            sessionReceiver.OnGetHybrid -= SessionReceiverGetHybridProcess;
            sessionReceiver.OnSetHybrid -= SessionReceiverSetHybridProcess;
            sessionReceiver.OnCopyWorld -= SessionReceiverCopyWorldProcess;
            sessionReceiver = null;
        }

        /// <summary>
        /// Signs in to the platform; without a sign-in (or when asked to skip) it finishes with the
        /// sessions already stored. A stored session of the same account is used as it is.
        /// </summary>
        public override void AuthenticateInSocialNetwork(bool skipAuth)
        {
            if (skipAuth)
            {
                Finish();
                return;
            }
            LocalUser.AuthenticateInGameCenter(delegate(bool result)
            {
                if (!result)
                {
                    Finish();
                    return;
                }
                DLSession stored = KeyStorage[IdType.GAME_CENTER];
                if (stored.Id == LocalUser.id && !string.IsNullOrEmpty(stored.SessionId))
                    SessionReceiverGetHybridProcess(stored);
                else
                    sessionReceiver.GetHybrid(IdType.GAME_CENTER, LocalUser.id);
            });
        }

        /// <summary>The account has a world: it is taken, unless another device world is the current one, then the player chooses.</summary>
        protected override void SessionReceiverGetHybridProcess(DLSession session)
        {
            KeyStorage[session.SocialType] = session;
            DLSession device = KeyStorage[IdType.DEVICE_ID];
            if (KeyStorage.LastId != session.Id && !string.IsNullOrEmpty(device.SessionId) && device.SessionId != session.SessionId)
            {
                CallShowWorldSelectionDialog(Locale.Instance.GetString(NewWorldLocalaKey));
                return;
            }
            KeyStorage.LastId = session.Id;
            Finish();
        }

        /// <summary>The account has no world: the device's world is copied into it, or a new one is made.</summary>
        protected override void ServerEmptyWorldProcess(IdType type, string id)
        {
            DLSession device = KeyStorage[IdType.DEVICE_ID];
            if (!string.IsNullOrEmpty(device.SessionId))
                sessionReceiver.CopyWorld(device, new DLSession(type), id);
            else
                sessionReceiver.CreateHybrid(type, id);
        }

        protected override void SessionReceiverCopyWorldProcess(string id, DLSession typeFrom, DLSession typeTo)
        {
            KeyStorage[typeTo.SocialType] = new DLSession(id, typeFrom.AuthKey, typeFrom.SessionId, typeTo.SocialType);
            KeyStorage[typeFrom.SocialType] = default(DLSession);
            KeyStorage.LastId = id;
            Finish();
        }

        protected override void SessionReceiverCreateHybridProcess(DLSession session)
        {
            KeyStorage[session.SocialType] = session;
            KeyStorage.LastId = session.Id;
            Finish();
        }

        protected override void SessionReceiverSetHybridProcess()
        {
            KeyStorage[IdType.GAME_CENTER] = new DLSession(LocalUser.id, Config.AuthKey, Config.UserHybridId, IdType.GAME_CENTER);
            Finish();
        }

        protected virtual void OnSetHybridCancelled(ATask task)
        {
            Finish();
        }

        protected virtual void OnSetHybridFailed(ATask task)
        {
            Finish();
        }

        protected virtual void OnAuthFailed()
        {
            Finish();
        }
    }
}
