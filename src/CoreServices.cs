// The services the boot and the loaders use that no part of the game registers itself: the config,
// the logger, the device, the requests and the service calls. Locator makes its container with them.
using Network.WebRequestBridge;

public static class CoreServices
{
    /// <summary>
    /// Each call builds a new container. Objects given by RegisterInstance are the shared
    /// singletons (Config.Instance and the like), so every container made here holds the same ones,
    /// while RegisterType services get their own instance per container.
    /// </summary>
    public static IServiceContainer Create()
    {
        IServiceContainer container = new Container();
        // RegisterInstance runs SetContainer and OnContainerSet on these objects right away, with
        // the new container, so their setup happens during Create.
        container.RegisterInstance<IConfig>(Config.Instance);
        container.RegisterInstance<ILocale>(Locale.Instance);
        // RegisterType only records the mapping. Unless an implementation carries
        // InstantiateAtRegister, nothing is created until the first Use, so the order of these
        // lines matters only for such types.
        container.RegisterType<ILoggerEx, LoggerExWeb>();
        container.RegisterType<IHardwareInfo, DeviceHardwareInfo>();
        container.RegisterType<IRemoteNotificationService, DeviceRemoteNotifications>();
        container.RegisterType<ISessionType, Garsatia.SocialManagement.SessionType>();
        container.RegisterInstance<IResourceStorage>(ResourceStorage.Instance);
        container.RegisterInstance<Instantiator>(Instantiator.Instance);
        container.RegisterType<Parsing.IModelParser, Parsing.ModelParser>();
        container.RegisterType<Parsing.IModelBindingService, Parsing.ModelBindingService>();
        container.RegisterType<IRequestFactory, Network.WebRequestBridge.UniWeb.WebRequestFactory>();
        // Concrete types registered to themselves are fetched by their class, as in
        // Use<CacheProvider>().
        container.RegisterType<CacheProvider, CacheProvider>();
        container.RegisterType<DevelopmentLogger, DevelopmentLogger>();
        container.RegisterInstance<ITimeProvider>(TimeProvider.Instance);
        container.RegisterType<IServiceCenter, ServiceCenter>();
        container.RegisterType<IServiceFactory, ServiceFactory>();
        container.RegisterType<IServiceExecutor, ServiceExecutor>();
        container.RegisterType<IServerMessageResolver, ServerMessageResolver>();
        container.RegisterType<Assets.Scripts.Common.IAdReward, Assets.Scripts.Common.AdRewardHelper>();
        container.RegisterType<Assets.Scripts.Gui.CrossPromo.ITimersService, Assets.Scripts.Gui.CrossPromo.TimersService>();
        // Both timer interfaces map to TimersService. Because Container keys instances by
        // implementation type, they resolve to one shared object.
        container.RegisterType<Assets.Scripts.GameData.Models.IModelTimersService, Assets.Scripts.Gui.CrossPromo.TimersService>();
        // The bundle name provider follows the configured loader: REMOTE picks the remote
        // provider, and every other value picks the CDN one.
        if (Config.Instance.ResLoader == Garsatia.Core.Config.ResourceLoaderType.REMOTE)
            container.RegisterType<PriteRen.Loading.IBundleNameProvider, PriteRen.Loading.Remote.RemoteBundleNameProvider>();
        else
            container.RegisterType<PriteRen.Loading.IBundleNameProvider, PriteRen.Loading.CDN.CdnBundleNameProvider>();
        container.RegisterType<IGcAuthinicateionService, GcAuthinicationService>();
        container.RegisterType<IFaceBookHelper, FacebookHelper>();
        container.RegisterType<IObjectTransferService, ObjectTransferService>();
        container.RegisterType<IMoveDragonService, MoveDragonHelper>();
        container.RegisterType<IScenesController, ScenesController>();
        container.RegisterType<IGameStateService, GameStateService>();
        container.RegisterType<IStartBattleProxy, StartBattleProxy>();
        container.RegisterType<IScreenMapServices, ScreenMapServices>();
        container.RegisterType<DLFBattleResourcesLoader, DLFBattleResourcesLoader>();
        container.RegisterInstance<ISocialManager>(SocialManager.Instance);
        container.RegisterType<IEventDispatcher, EventDispatcher>();
        container.RegisterType<LibraryUpgrades.SharedLogic.LibrarySharedLogicQueries, LibraryUpgrades.SharedLogic.LibrarySharedLogicQueries>();
        container.RegisterType<Assets.Scripts.Common.Services.IResourcesUsageUtility, Assets.Scripts.Common.Services.ResourcesUsageUtility>();
        container.RegisterType<Assets.Scripts.Rewards.IRewardsHelper, Assets.Scripts.Rewards.RewardsHelper>();
        container.RegisterType<Assets.Scripts.Infrastracture.Services.ICrossPromo, CrossPromo>();
        return container;
    }
}
