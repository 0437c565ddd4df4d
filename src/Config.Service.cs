// The new-style half of Config: the IConfig members the old static Config
// lacks, so that Config.Instance is also the IConfig service. Keys no config file sets keep their
// "off" values.
using System.Collections.Generic;
using Garsatia.Core.Config;
using Guilds.Models;

public partial class Config
{
    /// <summary>
    /// Always empty here. AdjustKeys returns this same instance, so every caller shares it and can
    /// change it.
    /// </summary>
    private readonly Dictionary<string, string> mAdjustKeys = new Dictionary<string, string>();

    public bool IsDisposed { get; private set; }

    /// <summary>
    /// Config takes nothing from the container, so both container hooks do nothing.
    /// </summary>
    public void SetContainer(IServiceContainer container)
    {
    }

    public void OnContainerSet()
    {
    }

    public bool LogErrorsInChat { get; private set; }
    public bool PluginsDebugLogging { get; private set; }
    public bool TestMode { get; private set; }
    public int FileLogLevel { get; private set; }
    /// <summary>
    /// Unlike the neighbouring properties, this and the two first-interaction flags have public
    /// setters, so code outside Config can change them.
    /// </summary>
    public int ErrorGeneratorProbability { get; set; }
    public string OfferRewardRoute { get; private set; }
    public bool MsaAuthenticationEnabled { get; private set; }
    public string FacebookAppLink { get; private set; }
    public bool FirstInteractionRequired { get; set; }
    public bool FirstInteractionSended { get; set; }
    public bool NewUserShowArmorDefaultState { get; private set; }
    public string OfferKey { get; private set; }
    public string OfferSocialPlatform { get; private set; }
    public string OffersUrl { get; private set; }
    public bool LoginTimeOutCheck { get; private set; }
    public int LoginTimeOut { get; private set; }
    public bool AdsEnergyEnabled { get; private set; }
    public bool AdsFreeEnabled { get; private set; }
    public bool AdsRealEnabled { get; private set; }
    public string AdsAppId { get; private set; }
    // The guild directory's routes, served beside the app routes the status reply lists.
    public string FindGuildURL { get { return AppURL + "guild_search"; } }
    public string GuildsTopUrl { get { return AppURL + "guilds_top"; } }
    public string GetGuildInfoURL { get { return AppURL + "guild_info"; } }
    public Garsatia.Core.Config.JsonConfig.GuildChat GuildChat { get; private set; }
    public bool TaxHack { get; private set; }

    public Dictionary<string, string> AdjustKeys
    {
        get { return mAdjustKeys; }
    }

    public MemoryProfileType ProfileType
    {
        get { return MemoryProfileType.None; }
    }

    public TestLogMessageType GenerateLogMessage
    {
        get { return TestLogMessageType.Disabled; }
    }

    public CrashOnStartType CrashOnStart
    {
        get
        {
            // Crash before init and crash after init map to their native variants; any other
            // option disables the crash.
            if (CrashBuild == CrashBuildOption.CRASH_BEFORE_INIT)
                return CrashOnStartType.NativeBeforeInit;
            if (CrashBuild == CrashBuildOption.CRASH_AFTER_INIT)
                return CrashOnStartType.NativeAfterInit;
            return CrashOnStartType.Disabled;
        }
    }

    Network.WebRequestBridge.WebRequests IConfig.CurrentWebClient
    {
        // Converted through int, so the two enums are matched by numeric value; a value with no
        // matching name still casts without error.
        get { return (Network.WebRequestBridge.WebRequests)(int)CurrentWebClient; }
    }

    public bool IsDebug
    {
        get { return BuildTypeId == BuildType.Develop; }
    }

    public UserId UserId
    {
        // A new UserId wrapping UserHybridId is created on every read.
        get { return new UserId(UserHybridId); }
    }

    public RunPlatform PlatformId
    {
        get
        {
            // Android_INT and NN_KIDS report Android, Wp_INT reports Wp, and any build type not
            // listed here reports iOS.
            switch (BuildTypeId)
            {
                case BuildType.Develop:
                    return RunPlatform.Develop;
                case BuildType.Android:
                case BuildType.Android_INT:
                case BuildType.NN_KIDS:
                    return RunPlatform.Android;
                case BuildType.Amazon:
                    return RunPlatform.Amazon;
                case BuildType.Web:
                    return RunPlatform.Web;
                case BuildType.Wp:
                case BuildType.Wp_INT:
                    return RunPlatform.Wp;
                default:
                    return RunPlatform.iOS;
            }
        }
    }

    public bool UseCDN
    {
        // UseCDN and UseLocalAssets cannot both be true; a loader type that is neither leaves both
        // false.
        get { return ResLoader == ResourceLoaderType.CDN; }
    }

    public bool UseLocalAssets
    {
        get { return ResLoader == ResourceLoaderType.LOCAL; }
    }

    /// <summary>Bundles not marked LoadOnStart wait until asked for; no config turns this on.</summary>
    public bool LoadOnDemand { get; private set; }

    public string SERVICE_PAYMENT_URL
    {
        // Resolved from PaymentRoute on every read, so a route change takes effect at once.
        get { return GetRouteURL(PaymentRoute); }
    }

    public string GetLanguageShortcut()
    {
        // The shortcut is exactly what GetLocale returns, with no trimming or case change.
        return GetLocale();
    }
}
