
namespace Garsatia.SocialManagement
{
    /// <summary>
    /// Class provides abilities for develop authorization
    /// </summary>
    internal class SessionTypeDevelop : ASessionType
    {
        /// <summary>
        /// Initiate specific platfom dependent objects
        /// </summary>
        /// <param name="container">Plugins life circle provider</param>
        public SessionTypeDevelop(IServiceContainer container, IdStorage keyStorage):base(container, keyStorage)
        {
            // _localUser is set only after the base constructor has built the receiver.
            _localUser = new LocalUserUnity(_container);
        }

        /// <summary>
        /// Create unity session received for develop authentication
        /// </summary>
        /// <param name="keyStorage"></param>
        /// <returns></returns>
        protected override AHybridSessionReceiver GetPlatformReciever(IdStorage keyStorage)
        {
            // The develop session reuses the Android receiver.
            return new AndroidSessionReceiver(keyStorage, Locator.Updater.GameDataLoaderOnReload, null , _container);
        }

        /// <summary>
        /// Create unity report manager 
        /// </summary>
        protected override void CreateReportManager()
        {
            _reportManager = new SocialReportManagerUnity((PlayerModel)_container.Use<IDataCenter>().PlayerModel);
        }
    }
}
