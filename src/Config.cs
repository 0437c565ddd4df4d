/*
 * Builds the client's settings once, as a lazily created singleton. The constructor reads the
 * bundled base JSON config in strict mode. It then applies an optional CI resource that can
 * replace the build type and connection, and then an optional override file in persistent data
 * read in non-strict mode, so each later source overwrites only the keys it contains. After the
 * commit hash and build id it resolves the status URL for the chosen connection and creates the
 * factory. Initialize is called later with a server-sent AJSValue to fill in URLs, routes,
 * batching, stats and crash settings, and it can switch the web client again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using JsonFx.Json;
using Version = System.Version;

using Network.WebRequestBridge;
using Garsatia.Core.Config;

public partial class Config : IConfig {
    // JSON property names
    private const string BUILD_NUMBER_FIELD = "buildNumber";
    private const string REQUEST_TIMEOUT    = "requestTimeout";
    private const string BATCH_SIZE         = "batch_size";
    private const string BATCH_DELAY        = "batch_delay";
    private const string STATS_KEY          = "stats_key";
    private const string CRASH_BUILD        = "crash_build";

    private const string APP_URL    = "app_url";
    private const string ASSETS_URL = "assets_url";
    private const string MANIFEST_URL = "manifest_url";
    
    private const string FIGHT_SPEEDUP_ENABLED = "fight_speedup_enabled";

    private const string UPDATE_URL = "update_url";

    /// <summary>
    /// The value under this key is an object whose property values, not its names, become the list
    /// checked by IsHaltDisabled.
    /// </summary>
    private const string DISABLED_HALTS_KEY = "halts_disabled";

    public const string BUNDLES_PATH = "Assets/Bundles/";
    public const string UNSUFFICIENT_SPACE = "unsufficient_space";

    /// <summary>
    /// Integers from the server pass through CrashBuildOptionConverter, so any number not defined
    /// here becomes NO_CRASH.
    /// </summary>
    public enum CrashBuildOption {
        NO_CRASH = 0,
        CRASH_BEFORE_INIT,
        CRASH_AFTER_INIT
    }
    
    /// <summary>
    /// Read last during construction, from Application.persistentDataPath, so a device-local file
    /// can change settings without rebuilding.
    /// </summary>
    private const string mCfgOvrFilename = "cfg_override.txt";

    //--------------------------------------------------------------------------

    public static Config Instance {
        get {
            // The first access runs the whole constructor, which loads resources and can throw on
            // bad config. There is no locking around creation.
            return mCurConfig ?? (mCurConfig = new Config());
        }
    }
    
    private static Config mCurConfig;

    public string AppName {
        get {
            // The name depends only on the build type, through IsIntVersion.
            return IsIntVersion ? "Dragons World" : "Dragon Lands";
        }
    }

    public ResourceLoaderType ResLoader {
        get {
            return mLoaderType;
        }
    }
    
    public string CurrentConnection {
        get {
            return mCurrentConnectionName;
        }
    }

    public WebRequestFactory.WebRequests CurrentWebClient {
        get {
            return mCurrentWebClient;
        }
    }

    public BuildType BuildTypeId {
        get {
            return mBuildTypeId;
        }
    }

    public string VerticaKey {
        get {
            // Falls back to the per-build-type key loaded from "verticaKeys". When no entry
            // exists, TryGetValue leaves the field null, so the lookup is retried on the next
            // read. Once a key is set, for example from stats_key in Initialize, the table is no
            // longer consulted.
            if (mVerticaKey == null) {
                mVerticaKeys.TryGetValue(mBuildTypeId, out mVerticaKey);
            }
            return mVerticaKey;
        }
        
        set { mVerticaKey = value; }
    }

    public string LoadingVerticaKey {
        get {
            return mLoadingVerticaKey;
        }
    }
    
    public string AppURL {
        get;
        private set;
    }
    
    public string CdnURL {
        get;
        private set;
    }

    public string BaseURL {
        get {
            return mBaseURL;
        }
    }
    
    public string UpdateURL {
        get;
        private set;
    }
    
    public string ManifestURL {
        get;
        private set;
    }

    public bool FightSpeedupEnabled {
        get;
        private set;
    }
    
    public bool IsAdmin {
        get;
        set;
    }

    public string PaymentRoute {
        get;
        private set;
    }

    public string PlayerInfoRoute {
        get;
        private set;
    }

    public string LeaderboardRoute {
        get;
        private set;
    }

    public string HybridUsersRoute {
        get;
        private set;
    }
    
    public string AuthRoute {
        get;
        private set;
    }

    public string LinkRoute {
        get;
        private set;
    }    
    
    public string GroupRoute {
        get;
        private set;
    }

    public string InitRoute {
        get;
        private set;
    }

    public string BatchRoute {
        get;
        private set;
    }       

    public string SwitchRoute {
        get;
        private set;
    }

    public string TokenRoute {
        get;
        private set;
    }   
    
    public string FightingTournamentTopRoute {
        get;
        private set;
    }

    public string AdRewardRoute {
        get;
        private set;
    }

    public string FightingPlayerInfoRoute {
        get;
        private set;
    }

    /// <summary>
    /// Plain concatenation with no separator added: AppURL "a/" and route "init" give "a/init", so
    /// the slashes must already be in the configured values.
    /// </summary>
    public string GetRouteURL(string route) {
        return AppURL + route;
    }

    public string BuildNumber {
        get {
            return mBuildNumber;
        }
    }
    
    public string CommitHash {
        get;
        private set;
    }

    public string BuildId {
        get;
        private set;
    }
    
    public Version BuildVersion {
        get {
            if(mBuildVersion == null) {
                // Parsed on first use and cached. Version.Parse throws on an empty or non-numeric
                // string, and an empty build number is allowed for Develop builds (see
                // SetCommonProperties).
                mBuildVersion = Version.Parse(BuildNumber);
            }

            return mBuildVersion;
        }
    }

    public int LocalJSVersion {
        get;
        set;
    }

    public bool EnableVertica {
        get;
        private set;
    }

    public bool ShowLogButton {
        get {
            return mShowLogButton;
        }
    }

    public bool ShowResetAchievementsButton {
        get {
            return mShowResetAchievementsButton;
        }
    }

    public bool ReloadBundles {
        get {
            return mReloadBundles;
        }
    }

    public bool ReloadOnError {
        get {
            return mReloadOnError;
        }
    }

    public int RequestTimeout {
        get {
            return mRequestTimeout;
        }
    }

    public int BundleRequestTimeout {
        get {
            return mBundleRequestTimeout;
        }
    }

    public int ProfileMemoryRecursiveDepth {
        get {
            return mProfileMemoryRecursiveDepth;
        }
    }

    public int BatchSize {
        get;
        private set;
    }

    public int BatchDelay {
        get;
        private set;
    }
    
    public bool SendBatchOnStart {
        get {
            return mSendBatchOnStart;
        }
    }

    public bool EnableFakeBattle {
        get {
            return mEnableFakeBattle;
        }
    }

    public bool UseLocalShaders {
        get {
            return mUseLocalShaders;
        }
    }

    public bool IsHaltDisabled(string _halt) {
        // A null list means no halts are disabled, either before Initialize or when the key is
        // absent or null. Matching is exact string equality.
        return mDisableHaltDialogs != null && mDisableHaltDialogs.IndexOf(_halt) >= 0;
    }

    public void SetCrashBuild(Int32 value) {
        // For example, 2 gives CRASH_AFTER_INIT and 7 falls back to NO_CRASH.
        mCrashBuild = CrashBuildOptionConverter(value);
    }

    public CrashBuildOption CrashBuild {
        get {
            return mCrashBuild;
        }
    }

    public bool CrashWithUnhandledException {
        get {
            return mCrashWithUnhandledException;
        }
    }

    public string SERVER_STATUS_API_URL {
        get {
            return mCurrentStatusURL;
        }
    }

    public string GetAppStoreURL(BuildType _type) {
        // Returns an empty string rather than null when the type has no URL or when SetUrls was
        // given null.
        if (mBuildUrls != null && mBuildUrls.ContainsKey(_type)) {
            return mBuildUrls[_type];
        }

        return string.Empty;
    }
    
    public void Initialize(AJSValue config) {
        // Read unconditionally, unlike most keys below. Every other optional key keeps its
        // previous value when it is absent, so a second call only overrides what it carries.
        AppURL = config.GetProperty(APP_URL).AsString;

        // The loader type comes from the constructor's config sources, so the CDN URL is taken
        // only when those selected the CDN loader.
        if (ResLoader == ResourceLoaderType.CDN) {
            if (config.HasProperty(ASSETS_URL))
            {
                CdnURL = config.GetProperty(ASSETS_URL).AsString;
            }
        }

        if (config.HasProperty(UPDATE_URL)) {
            UpdateURL = config.GetProperty(UPDATE_URL).AsString;
        }      
        
        if (config.HasProperty(MANIFEST_URL)) {
            ManifestURL = config.GetProperty(MANIFEST_URL).AsString;
        }              
        
        if(config.HasProperty(FIGHT_SPEEDUP_ENABLED)) {
            FightSpeedupEnabled = config.GetProperty(FIGHT_SPEEDUP_ENABLED).AsBool;
        }
        
        if(config.HasProperty(BATCH_SIZE)) {
            BatchSize = config.GetProperty(BATCH_SIZE).AsInt;
        }

        if (config.HasProperty(BATCH_DELAY)) {
            BatchDelay = config.GetProperty(BATCH_DELAY).AsInt;
        }

        if (config.HasProperty(CRASH_BUILD)) {
            SetCrashBuild(config.GetProperty(CRASH_BUILD).AsInt);
        }
        
        // Checked with IsNull instead of HasProperty. An explicit key here replaces the
        // per-build-type lookup done by VerticaKey.
        if(!config.GetProperty(STATS_KEY).IsNull) {
            VerticaKey = config.GetProperty(STATS_KEY).AsString;
        }

        // Assigned on every call, as the inverse of stats_disabled.
        EnableVertica = !config.GetProperty("stats_disabled").AsBool;
        
        if(config.HasProperty("webClient")) {
            // Lets the server switch the web client after startup. InitWebClientType reinitializes
            // the factory only when the type actually changes.
            InitWebClientType(config.GetProperty("webClient").AsInt);
        }
        
        if(config.HasProperty("showLogButton")) {
            mShowLogButton = config.GetProperty("showLogButton").AsBool;
        }

        if (config.HasProperty(DISABLED_HALTS_KEY)) {
            AJSValue hasStatusDisabledValue = config.GetProperty(DISABLED_HALTS_KEY);
            if (hasStatusDisabledValue != null && !hasStatusDisabledValue.IsNull)
            {
                // A fresh list replaces any earlier one. Only the property values are kept:
                // {"a":"x","b":"y"} yields ["x","y"].
                mDisableHaltDialogs = new List<string>();
                List<string> statusNames = hasStatusDisabledValue.GetPropertyNames();
                foreach (string statusName in statusNames)
                {
                    mDisableHaltDialogs.Add(hasStatusDisabledValue.GetProperty(statusName).AsString);
                }
            }
        }

        // When app_routes is null, every route keeps its previous value. Inside it, only payment
        // is null-checked; the other routes are read directly.
        AJSValue routes = config.GetProperty("app_routes");
        if (!routes.IsNull) {
            PlayerInfoRoute = routes.GetProperty("player_info").AsString;
            LeaderboardRoute = routes.GetProperty("leaderboard").AsString;
            HybridUsersRoute = routes.GetProperty("hybrid_users").AsString;
            if (!routes.GetProperty("payment").IsNull) {
                PaymentRoute = routes.GetProperty("payment").AsString;
            }

            AuthRoute = routes.GetProperty("auth").AsString;
            LinkRoute = routes.GetProperty("link").AsString;
            GroupRoute = routes.GetProperty("get_group").AsString;
            TokenRoute = routes.GetProperty("set_token").AsString;
            InitRoute = routes.GetProperty("init").AsString;
            BatchRoute = routes.GetProperty("batch").AsString;
            SwitchRoute = routes.GetProperty("switch").AsString;
            FightingTournamentTopRoute = routes.GetProperty("fighting_leaderboard").AsString;
            FightingPlayerInfoRoute = routes.GetProperty("fighting_player_info").AsString;
            AdRewardRoute = routes.GetProperty("ad_reward").AsString;
        }
    }

    public void SetUrls(Dictionary<BuildType, string> _urls) {
        mBuildUrls = _urls;
    }

    private void ParseCommitHash() {
        TextAsset t = Resources.Load("CommitHash") as TextAsset;
        // The missing-resource fallbacks differ: CommitHash becomes "Unknown" here, while BuildId
        // below becomes null.
        CommitHash = t != null ? t.text : "Unknown";
    }

    private void ParseBuildId() {
        TextAsset t = Resources.Load("BuildId") as TextAsset;
        BuildId = t != null ? t.text : null;
    }

    public IFactory Factory {
        get {
            return mFactory;
        }
    }

    public string GetLocale() {
        // International builds use the currentLocaleINT value. Either locale falls back to "na"
        // when empty, so an Android_INT build with an empty INT locale reports "na".
        if (IsBuildTypeInternational(mBuildTypeId)) {
            return string.IsNullOrEmpty(mCurrentLocaleNameInt) ? "na" : mCurrentLocaleNameInt;
        }

        return string.IsNullOrEmpty(mCurrentLocaleName) ? "na" : mCurrentLocaleName;
    }

    public bool IsIntVersion
    {
        get
        {
            // An explicit list that matches the four types whose names contain "INT" or "Web", the
            // same test IsBuildTypeInternational makes by name.
            return (this.BuildTypeId == BuildType.Android_INT ||
            this.BuildTypeId == BuildType.iOS_INT ||
            this.BuildTypeId == BuildType.iOS_INT_HD || 
                BuildTypeId == BuildType.Web);
        }
    }

    public bool IsIos
    {
        get
        {
            return this.BuildTypeId == BuildType.iOS || 
                   this.BuildTypeId == BuildType.iOSHD || 
                   this.BuildTypeId == BuildType.iOS_INT || 
                   this.BuildTypeId == BuildType.iOS_INT_HD;
        }
    }

    public string UserHybridId {
        get;
        private set;
    }

    public string AuthKey {
        get;
        private set;
    }

    public bool PaymentInProgress {
        get;
        set;
    }

    public string ClientType {
        get {
            // Any build type not listed below reports "default".
            string clientType = "default";
            if (BuildTypeId == BuildType.iOSHD) {
                clientType = "hd";
            } else if (BuildTypeId == BuildType.iOS) {
                clientType = "default";
            } else if (BuildTypeId == BuildType.iOS_INT) {
                clientType = "default";
            } else if (BuildTypeId == BuildType.iOS_INT_HD) {
                clientType = "hd";
            } else if (BuildTypeId == BuildType.Alpha) {
                clientType = "default";
            } else if (BuildTypeId == BuildType.Develop) {
                clientType = "develop";
            } else if (BuildTypeId == BuildType.Android) {
                clientType = "google";
            } else if (BuildTypeId == BuildType.Android_INT) {
                clientType = "google";
            } else if (BuildTypeId == BuildType.Web) {
                clientType = "web";
            }
            return clientType;
        }
    }

    public void SetAuthorizationInfo(string _session, string _key) {
        // The session value is what UserHybridId exposes.
        UserHybridId = _session;
        AuthKey = _key;
    }

    private void ParseBaseConfig() {
        // The base config resource must exist and deserialize to a JSON object; it is read without
        // a null check.
        TextAsset textAsset = Resources.Load("Content/config") as TextAsset;
        Dictionary<string, object> doc = JsonReader.Deserialize(textAsset.text) as Dictionary<string, object>;

        if (doc.ContainsKey("connections"))
        {
            Dictionary<string, object> infos = doc["connections"] as Dictionary<string, object>;
            foreach (KeyValuePair<string, object> entry in infos)
            {
                if (!string.IsNullOrEmpty(entry.Key))
                {
                    string val = string.Empty;
                    // Each entry maps a connection name to its status URL, taken from the value's
                    // string form. Entries with an empty value are skipped, so such a connection
                    // cannot be selected later.
                    TryGetConfigValue<string>(infos, entry.Key, (_s) => { return _s; }, ref val);

                    if (!string.IsNullOrEmpty(entry.Key) && !string.IsNullOrEmpty(val))
                    {
                        mStatusURLs.Add(entry.Key, val);
                    }
                }
            }
        }

        // Strict mode: a missing connection, locale, INT locale, or (for a REMOTE loader) baseUrl
        // throws here.
        SetCommonProperties(doc, true);
    }

    private void SetCommonProperties(Dictionary<string, object> _config, bool _isStrict = true) {
        if (_config.ContainsKey(BUILD_NUMBER_FIELD)) {
            // buildNumber is an object keyed by platform, and only its "android" entry is read,
            // whatever the build type.
            var buildNumbers = _config[BUILD_NUMBER_FIELD] as Dictionary<string, object>;
            TryGetConfigValue<string>(buildNumbers, "android", (_s) => { return _s; }, ref mBuildNumber);
        }

        TryGetConfigValue<int>(_config, REQUEST_TIMEOUT, Convert.ToInt32, ref mRequestTimeout);
        TryGetConfigValue<int>(_config, "bundleRequestTimeout", Convert.ToInt32, ref mBundleRequestTimeout);
        // The name must match a BuildType member exactly, or BuildTypeConverter throws.
        TryGetConfigValue<BuildType>(_config, "buildType", BuildTypeConverter, ref mBuildTypeId);

        TryGetConfigValue<ResourceLoaderType>(_config, "resourceLoader", ResourceLoaderConverter, ref mLoaderType);

        // Runs after this source's buildType is applied, so the override file is checked against
        // the merged state. Only Develop builds may have no build number.
        if (String.IsNullOrEmpty(mBuildNumber) && mBuildTypeId != BuildType.Develop) {
            throw new Exception("No build number");
        }

        // In non-strict mode a missing key leaves the value from the earlier source in place.
        if (!TryGetConfigValue<string>(_config, "currentConnection", (_s) => { return _s; }, ref mCurrentConnectionName)
            && _isStrict) {
            throw new Exception("No current connection name");
        }

        if (!TryGetConfigValue<string>(_config, "currentLocale", (_s) => { return _s; }, ref mCurrentLocaleName) && _isStrict) {
            throw new Exception("No current locale name");
        }

        if (!TryGetConfigValue<string>(_config, "currentLocaleINT", (_s) => { return _s; }, ref mCurrentLocaleNameInt) && _isStrict) {
            throw new Exception("No international locale name");
        }

        // Load verticaKey values if we have them.
        LoadVerticaKey(_config);
        
        TryGetConfigValue<bool>(_config, "showLogButton", Convert.ToBoolean, ref mShowLogButton);
        TryGetConfigValue<bool>(_config, "showResetAchievementsButton", Convert.ToBoolean, ref mShowResetAchievementsButton);

        TryGetConfigValue<bool>(_config, "sendBatchOnStart", Convert.ToBoolean, ref mSendBatchOnStart);

        TryGetConfigValue<bool>(_config, "reloadBundles", Convert.ToBoolean, ref mReloadBundles);

        TryGetConfigValue<bool>(_config, "reloadOnError", Convert.ToBoolean, ref mReloadOnError);

        TryGetConfigValue<bool>(_config, "enableFakeBattle", Convert.ToBoolean, ref mEnableFakeBattle);
        
        // Parsed with int.Parse and cast directly, without the NO_CRASH fallback that
        // SetCrashBuild applies.
        TryGetConfigValue<CrashBuildOption>(_config, "crashBuild",
                                            (string _s) => { return (CrashBuildOption) int.Parse(_s); },
                                            ref mCrashBuild);
        
        TryGetConfigValue<bool>(_config, "crashWithUnhandledException", Convert.ToBoolean, ref mCrashWithUnhandledException);

        TryGetConfigValue<bool>(_config, "useLocalShaders", Convert.ToBoolean, ref mUseLocalShaders);

        // baseUrl is required only when the loader is REMOTE and the source is strict. Other
        // loaders may leave it null.
        if (!TryGetConfigValue<string>(_config, "baseUrl", (_s) => { return _s; }, ref mBaseURL) &&
            ResLoader == ResourceLoaderType.REMOTE &&
            _isStrict) {
            throw new System.Exception("baseUrl property should be defined when useCDN = false and useLocalAssets = false");
        }

        Int32 webClientType = 0;
        // The local variable receives a value only when the key exists, so InitWebClientType is
        // not called otherwise.
        if(TryGetConfigValue<Int32>(_config, "webClient", Convert.ToInt32, ref webClientType)) {
            InitWebClientType(webClientType);
        }

        TryGetConfigValue<int>(_config, "profile_memory_recursive_depth", Convert.ToInt32, ref mProfileMemoryRecursiveDepth);
    }

    private void InitWebClientType(Int32 _webClientType)
    {
        // Undefined numbers become UNITY.
        WebRequestFactory.WebRequests type = WebRequestOptionConverter(_webClientType);

        // The field starts at the enum's default value, so a configured type equal to that default
        // never triggers Reinit.
        if (mCurrentWebClient != type) {
            mCurrentWebClient = type;
            WebRequestFactory.Reinit(mCurrentWebClient);
        }
    }

    private void LoadVerticaKey(Dictionary<string, object> _config) {
        if (_config.ContainsKey("verticaKeys")) {
            Dictionary<string, object> keys = _config["verticaKeys"] as Dictionary<string, object>;
            
            string tmp = null;

            // tmp is reused for every platform. That is safe because each branch reads it only
            // when TryGetConfigValue has just written it.
            if(TryGetConfigValue<string>(keys, "ios", Convert.ToString, ref tmp)) {
                // A key from a later config file replaces the one already set for this build
                // type.
                mVerticaKeys[BuildType.iOS] = tmp;
            }

            if(TryGetConfigValue<string>(keys, "iosHD", Convert.ToString, ref tmp)) {
                mVerticaKeys[BuildType.iOSHD] = tmp;
            }
            
            if(TryGetConfigValue<string>(keys, "alpha", Convert.ToString, ref tmp)) {
                mVerticaKeys[BuildType.Alpha] = tmp;
            }

            if(TryGetConfigValue<string>(keys, "android", Convert.ToString, ref tmp)) {
                mVerticaKeys[BuildType.Android] = tmp;
            }

            if(TryGetConfigValue<string>(keys, "int", Convert.ToString, ref tmp)) {
                mVerticaKeys[BuildType.iOS_INT] = tmp;
            }

            if(TryGetConfigValue<string>(keys, "intHD", Convert.ToString, ref tmp)) {
                mVerticaKeys[BuildType.iOS_INT_HD] = tmp;
            }

            if(TryGetConfigValue<string>(keys, "androidInt", Convert.ToString, ref tmp)) {
                mVerticaKeys[BuildType.Android_INT] = tmp;
            }

            if(TryGetConfigValue<string>(keys, "web", Convert.ToString, ref tmp)) {
                mVerticaKeys[BuildType.Web] = tmp;
            }
            
            // The loading key is written straight to its field, so a later source without
            // "loading" leaves the earlier value untouched.
            TryGetConfigValue<string>(keys, "loading", Convert.ToString, ref mLoadingVerticaKey);
        }
    }

    private BuildType BuildTypeConverter(string s) {
        var enumType = typeof (BuildType);
        // Enum.IsDefined with a string is case-sensitive, so the name must match the member's
        // spelling exactly.
        if (!Enum.IsDefined(enumType, s)) {
            throw new System.Exception("Unknown build type string");
        }

        return (BuildType) Enum.Parse(enumType, s);
    }

    private ResourceLoaderType ResourceLoaderConverter(string s) {
        var enumType = typeof(ResourceLoaderType);
        if (!Enum.IsDefined(enumType, s)) {
            throw new System.Exception("Unknown resource loader type string");
        }

        return (ResourceLoaderType)Enum.Parse(enumType, s);
    }

    private bool IsBuildTypeInternational(BuildType buildType)
    {
        // Classifies by substring of the enum member's name: "Android_INT" and "Web" are
        // international, "iOS" is not.
        return buildType.ToString().Contains("INT") || buildType.ToString().Contains("Web");
    }
    
    /// <summary>
    /// Used when no config source supplies a build type.
    /// </summary>
    private BuildType mBuildTypeId = BuildType.iOS;
    private ResourceLoaderType mLoaderType;
    private Version mBuildVersion;

    private bool mShowLogButton;
    private bool mShowResetAchievementsButton;
    private bool mSendBatchOnStart;

    private bool mReloadBundles;
    private bool mReloadOnError;

    private bool mEnableFakeBattle;

    private int mRequestTimeout;
    private int mBundleRequestTimeout;
    private int mProfileMemoryRecursiveDepth;

    private CrashBuildOption mCrashBuild;
    private bool mCrashWithUnhandledException;

    private string mVerticaKey;
    private string mLoadingVerticaKey;

    private bool mUseLocalShaders;

    private string mBaseURL;
    
    /// <summary>
    /// Filled by LoadVerticaKey from each config source. A later source replaces an earlier key for
    /// the same build type.
    /// </summary>
    private Dictionary<BuildType, string> mVerticaKeys = new Dictionary<BuildType, string>();

    private Dictionary<BuildType, string> mBuildUrls = new Dictionary<BuildType, string>();

    /// <summary>
    /// Connection name to status URL, filled only from the base config's "connections" object.
    /// </summary>
    private Dictionary<string, string> mStatusURLs = new Dictionary<string, string>();
    private string mCurrentConnectionName = string.Empty;
    private string mCurrentLocaleName = string.Empty;
    private string mCurrentLocaleNameInt = string.Empty;
    private string mBuildNumber = string.Empty;

    private string mFightingTournamentTopRoute;
    private string mFightingPlayerInfoRoute;
    
    private WebRequestFactory.WebRequests mCurrentWebClient;

    private string mCurrentStatusURL;

    private List<string> mDisableHaltDialogs;

    private IFactory mFactory;

    //---------------------------------------------------------------------------

    private Config() {
        // The order sets precedence: the base config first, then the CI resource, then the device
        // override file. Each later step overwrites only what it contains.
        ParseBaseConfig();
        ParseOptConfig();
        ParseConfigINI();
        ParseCommitHash();
        ParseBuildId();
        // The connection name chosen by the last source must be one of the base config's
        // connection keys for the status URL lookup below to succeed.
        if(!mStatusURLs.ContainsKey(mCurrentConnectionName)) {
            D.LogError("mConnectionInfos have no key : " + mCurrentConnectionName);
        }
        mCurrentStatusURL = mStatusURLs[mCurrentConnectionName];
        mFactory = null;
        // Created only after all configuration has been read.
        mFactory = new JSCoreFactory();
    }

    private void ParseConfigINI() {
        string path = Application.persistentDataPath + "/" + mCfgOvrFilename;
        
        if(File.Exists(path)) {
            using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read)) {
                // The whole file is read into memory. StreamReader then decodes it, using a byte
                // order mark when one is present.
                int numBytesToRead = (int)file.Length;
                byte[] data = new byte[numBytesToRead];
                file.Read(data, 0, numBytesToRead);
                
                using (MemoryStream ms = new MemoryStream(data)) {
                    using (StreamReader sr = new StreamReader(ms)) {
                        string jsonConfig = sr.ReadToEnd();
                        var doc = JsonReader.Deserialize(jsonConfig) as Dictionary<string, object>;
                        // Non-strict mode, so the file may contain any subset of the base config's
                        // keys.
                        SetCommonProperties(doc, false);
                    }
                }
            }
        }
    }

    private void ParseOptConfig() {
        TextAsset textAsset = Resources.Load("Content/config_ci") as TextAsset;
        // This resource is optional, and when it is absent the base config's build type and
        // connection stand.
        if (textAsset == null) {
            return;
        }

        Dictionary<string, object> doc = JsonReader.Deserialize(textAsset.text) as Dictionary<string, object>;
        // Its keys are capitalized, unlike the base config's. Values set here can still be
        // overridden by the persistent-data file that is read next.
        if (doc.ContainsKey("BuildType")) {
            mBuildTypeId = BuildTypeConverter(doc["BuildType"].ToString());
        }

        if (doc.ContainsKey("CurrentConnection")) {
            mCurrentConnectionName = doc["CurrentConnection"].ToString();
        }
    }

    private CrashBuildOption CrashBuildOptionConverter(Int32 _option)
    {
        try {
            var tmp = (CrashBuildOption) _option;
            // Casting an int to an enum never fails by itself, so this check is what maps
            // undefined numbers to NO_CRASH.
            if (!Enum.IsDefined(typeof(CrashBuildOption), tmp)) {
                tmp = CrashBuildOption.NO_CRASH;
            }

            return tmp;
        }
        catch {
            return CrashBuildOption.NO_CRASH;
        }
    }

    private WebRequestFactory.WebRequests WebRequestOptionConverter(Int32 _option)
    {        
        try {
            var tmp = (WebRequestFactory.WebRequests) _option;
            // Same pattern as CrashBuildOptionConverter, with UNITY as the fallback.
            if (!Enum.IsDefined(typeof(WebRequestFactory.WebRequests), tmp)) {
                tmp = WebRequestFactory.WebRequests.UNITY;
            }
            
            return tmp;
        }
        catch {
            return WebRequestFactory.WebRequests.UNITY;
        }
    }

    public string GetMacAddress()
    {
        return HardwareInfo.ReturnMacAddress();
    }

    private bool TryGetConfigValue<T>(Dictionary<string, object> _doc, string _tagName, Func<string, T> _converter, ref T _value) {
        // The converter receives the value's string form, which lets one helper handle strings,
        // numbers and booleans: a JSON true becomes "True" and then true via Convert.ToBoolean,
        // and 30 becomes "30" and then 30.
        if (_converter == null) {
            throw new Exception("Must specify converter");
        }

        if (_doc.ContainsKey(_tagName)) {
            string s = _doc[_tagName].ToString();
            _value = _converter(s);
            // Success means only that the key was present. Conversion errors propagate to the
            // caller, and an absent key leaves the ref value unchanged.
            return true;
        }

        return false;
    }

}
