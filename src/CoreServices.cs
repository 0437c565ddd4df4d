// The services the boot and the loaders use that no part of the game registers itself: the config,
// the logger, the device, the requests and the service calls. Locator makes its container with them.
using Network.WebRequestBridge;

public static class CoreServices
{
    public static IServiceContainer Create()
    {
        IServiceContainer container = new Container();
        container.RegisterInstance<IConfig>(Config.Instance);
        container.RegisterType<ILoggerEx, LoggerExWeb>();
        container.RegisterType<IHardwareInfo, DeviceHardwareInfo>();
        container.RegisterType<IRemoteNotificationService, DeviceRemoteNotifications>();
        container.RegisterType<ISessionType, Garsatia.SocialManagement.SessionType>();
        container.RegisterType<IRequestFactory, Network.WebRequestBridge.UniWeb.WebRequestFactory>();
        container.RegisterType<CacheProvider, CacheProvider>();
        container.RegisterType<PriteRen.Loading.IBundleNameProvider, PriteRen.Loading.CDN.CdnBundleNameProvider>();
        // Until the boot makes the game's controller (Initializer), an uninitialized one answers.
        container.RegisterType<ISharedController, SharedController>();
        return container;
    }
}
