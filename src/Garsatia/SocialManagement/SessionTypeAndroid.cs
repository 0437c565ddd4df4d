
namespace Garsatia.SocialManagement
{
    /// <summary>
    /// Class provides all ability for android authorization
    /// </summary>
    internal class SessionTypeAndroid : ASessionType
    {
        /// <summary>
        /// Initiate specific platfom dependent objects
        /// </summary>
        /// <param name="container"></param>
        public SessionTypeAndroid(IServiceContainer container, IdStorage keyStorage) : base(container, keyStorage)
        {
            // This is set after the base constructor runs, so it is not available while the
            // receiver is being created.
            _localUser = new LocalUserAndroid(_container);
        }

        /// <summary>
        /// Retruns Android session receiver
        /// </summary>
        /// <param name="keyStorage"></param>
        /// <returns></returns>
        protected override AHybridSessionReceiver GetPlatformReciever(IdStorage keyStorage)
        {
            // The develop session builds the same kind of receiver.
            return new AndroidSessionReceiver(keyStorage, Locator.Updater.GameDataLoaderOnReload, null, _container);
        }

        /// <summary>
        /// Creates Android report manager
        /// </summary>
        protected override void CreateReportManager()
        {
            _reportManager = SocialReportManager.CreateInstance((PlayerModel)_container.Use<IDataCenter>().PlayerModel);
        }
    }
}
