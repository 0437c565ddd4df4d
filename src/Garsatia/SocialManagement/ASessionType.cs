
namespace Garsatia.SocialManagement
{
    /// <summary>
    /// Class provides one pipeline for all editor session types
    /// </summary>
    internal abstract class ASessionType : IUserSessionType
    {
        /// <summary>
        /// Plugins life circle provider
        /// </summary>
        protected IServiceContainer _container;
        /// <summary>
        /// Session provides local user
        /// </summary>
        protected LocalUser _localUser;
        /// <summary>
        /// Session provides reporting
        /// </summary>
        public SocialReportManager _reportManager;

        /// <summary>
        /// Initiates session
        /// </summary>
        /// <param name="container">Plugins life circle provider</param>
        public ASessionType(IServiceContainer container, IdStorage keyStorage)
        {
            _container = container;
            // The platform receiver is wrapped in a Facebook decorator. Callers only ever see the
            // decorator, never the raw receiver.
            FacebookSessionDecorator decorator = new FacebookSessionDecorator(_container);
            // This runs a virtual call from the base constructor. Subclass constructor bodies have
            // not run yet, so GetPlatformReciever must not use _localUser or other fields set
            // there.
            decorator.SetSessionReceiver(CreateSessionReciever(keyStorage), keyStorage);
            SessionReciever = decorator;
        }

        /// <summary>
        /// Implementations must instantiate _reportManager
        /// </summary>
        protected abstract void CreateReportManager();

        /// <summary>
        /// Session object responsible for authorization
        /// </summary>
        public ISessionReciever SessionReciever
        {
            get;
            private set;
        }

        /// <summary>
        /// Session provides a property to service preferred report manager
        /// </summary>
        public SocialReportManager ReportManager
        {
            get
            {
                // The report manager is made on first use. Subclasses must set _reportManager, or
                // this returns null.
                if(_reportManager == null)
                {
                    CreateReportManager();
                }
                return _reportManager;
            }
        }

        /// <summary>
        /// Session provides a local user
        /// </summary>
        public LocalUser LocalUser
        {
            get
            {
                return _localUser;
            }
        }

        /// <summary>
        /// Implementations must provide platform specific authorization session receiver
        /// </summary>
        /// <param name="keyStorage"></param>
        /// <returns></returns>
        protected abstract AHybridSessionReceiver GetPlatformReciever(IdStorage keyStorage);

        /// <summary>
        /// Creates hibrid session receiver from native platform session receiver
        /// </summary>
        /// <param name="keyStorage"></param>
        /// <returns></returns>
        private AHybridSessionReceiver CreateSessionReciever(IdStorage keyStorage)
        {
            return GetPlatformReciever(keyStorage);
        }


    }
}
