
namespace Garsatia.SocialManagement
{
    /// <summary>
    /// Class provides workflow for amazon authization session
    /// </summary>
    internal class SessionTypeAmazon : ASessionType
    {

        /// <summary>
        /// Initiate specific platfom dependent objects
        /// </summary>
        /// <param name="container"></param>
        public SessionTypeAmazon(IServiceContainer container, IdStorage keyStorage)
            : base(container, keyStorage)
        {
            // This is set after the base constructor runs, so it is not available while the
            // receiver is being created.
            _localUser = new LocalUserAmazon(_container);
        }

        /// <summary>
        /// Create amazon session receiver for authentication
        /// </summary>
        /// <param name="keyStorage"></param>
        /// <returns></returns>
        protected override AHybridSessionReceiver GetPlatformReciever(IdStorage keyStorage)
        {
            // The Amazon receiver gets the same reload callback and key storage as the other
            // session types.
            return new AmazonSessionReceiver(keyStorage, Locator.Updater.GameDataLoaderOnReload, null, _container);
        }

        /// <summary>
        /// Create amazon report manager 
        /// </summary>
        protected override void CreateReportManager()
        {
            _reportManager = new SocialReportManagerAmazon(_container);
        }
    }
}
