/*
 * Drives the CDN startup load. Init fetches a JSON manifest of bundle versions and hashes, then
 * downloads the content bundle that matches the build, reads its XML config and reports the
 * bundles to load on start through InvokeInitDoneEvent. Each stage is wired through loader
 * OnComplete and OnError callbacks, and a failure at any stage ends in InvokeErrorEvent. Manifest
 * and content retries share _currentAttempt, which InitContentLoader resets between them.
 * StartEvent and StopEvent bracket each stage with analytics events and timings, and later lookups
 * read the parsed _assetVersions, _resInBundles, _uncachedBundles and _unloadable.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using PriteRen.Loading.Local;
using Utils;

namespace PriteRen.Loading.CDN
{
    public class ResourceManagerCdn : Loading.ResourceManager
    {
        #region Fields

        /// <summary>
        /// Holds the names of bundles whose config sets UnloadBundle to true; IsUnCached checks
        /// against it.
        /// </summary>
        private readonly List<string> _uncachedBundles = new List<string>();
        /// <summary>
        /// Holds the names of bundles marked LoadOnStart, which IsUnloadable reads back.
        /// </summary>
        private readonly List<string> _unloadable = new List<string>();
        private int _currentAttempt = 0;
        /// <summary>
        /// Sets the pause before each retry. The first five failures of a stage retry after 1, 4,
        /// 8, 16 and 32, and the sixth reports an error, for six attempts in all.
        /// </summary>
        private readonly int[] _retryPauses = new[] { 1, 4, 8, 16, 32 };
        private RawLoader _manifestLoader;
        private BundleLoader _contentLoader;

        #endregion

        #region Ctor

        public ResourceManagerCdn(IServiceContainer container) : base(container)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Names the manifest does not list get version 0.
        /// </summary>
        public int GetResourceVersion(string resName)
        {
            return _assetVersions.ContainsKey(resName) ? _assetVersions[resName].Key : 0;
        }

        #endregion

        #region Overriden methods

        public override void Init()
        {
            _currentAttempt = 0;
            StopEvent(EvtLoadingSender.LoadingEvent._020_unload_bundles);
            StartEvent(EvtLoadingSender.LoadingEvent._030_manifest_loading);
            StartManifestLoading(0);
        }

        /// <summary>
        /// Disposes whichever request is still in flight. Finished stages and stages that gave up
        /// have set their loader to null, so only a pending load is touched.
        /// </summary>
        public override void UnInit()
        {
            if (_contentLoader != null)
            {
                _contentLoader.AWebRequest.Dispose();
            }
            if (_manifestLoader != null)
            {
                _manifestLoader.AWebRequest.Dispose();
            }
        }

        /// <summary>
        /// Each attempt builds a fresh request and loader, and the delay is handed to Load.
        /// </summary>
        private void StartManifestLoading(int timeToStart)
        {
            var request = _container.Use<Network.WebRequestBridge.IRequestFactory>().CreateWebRequest(
                _container.Use<IConfig>().ManifestURL, _container);
            DebugLogs.D.Log("Resources", "Start loading manifest: " + _container.Use<IConfig>().ManifestURL);
            _manifestLoader = new RawLoader();
            _manifestLoader.OnComplete += ProcessInitialLoading;
            _manifestLoader.OnError += ManifestLoaderOnError;
            _manifestLoader.Load(request, "manifest", timeToStart);
        }

        private void ManifestLoaderOnError(RequestLoader requestLoader)
        {
            // The failed loader's handlers are removed before a new loader is created, so it no
            // longer drives this manager.
            requestLoader.OnComplete -= ProcessInitialLoading;
            requestLoader.OnError -= ManifestLoaderOnError;
            if (_currentAttempt < _retryPauses.Length)
            {
                // The pause is read before the increment, so attempt 0 waits 1 and attempt 4 waits
                // 32.
                StartManifestLoading(_retryPauses[_currentAttempt]);
                _currentAttempt++;
            }
            else
            {
                _manifestLoader = null;
                DebugLogs.D.LogError("Resources", "Manifest loading fail: " + requestLoader.ErrorMessage);
                InvokeErrorEvent();
            }
        }

        private void ProcessInitialLoading(RequestLoader manifest)
        {
            _manifestLoader = null;
            StopEvent(EvtLoadingSender.LoadingEvent._030_manifest_loading);
            StartEvent(EvtLoadingSender.LoadingEvent._031_manifest_parse);
            DebugLogs.D.Log("Resources", "manifest loaded");

            var failed = false;
            string manifestText = string.Empty;
            // Reading RawData may throw. Close runs in finally, so the loader is closed on both
            // paths before the result is checked.
            try
            {
                manifestText = manifest.RawData;
            }
            catch (Exception e)
            {
                DebugLogs.D.LogError("Resources", "ManifestParse: " + e.Message);
                failed = true;
            }
            finally
            {
                manifest.Close();
            }

            if (failed)
            {
                StartEvent(EvtLoadingSender.LoadingEvent._0311_manifest_get_text_error);
                InvokeErrorEvent();
                return;
            }

            ParseJsonManifrest(manifestText);
        }
      
        private void ParseJsonManifrest(string manifestText)
        {
            // An empty reply fails here with its own analytics event, separate from the parse
            // failure below.
            if (string.IsNullOrEmpty(manifestText))
            {
                StartEvent(EvtLoadingSender.LoadingEvent._0313_manifest_string_empty);
                InvokeErrorEvent();
                return;
            }

            // The map of name to (version, crc) is replaced rather than cleared, so a second Init
            // starts fresh.
            _assetVersions = new Dictionary<string, Pair<int, string>>();

            Dictionary<string, object> jsonNode = null; 
            try
            {
                // A parse exception and a root that is not a JSON object both leave jsonNode null
                // and lead to the proxy-error branch.
                jsonNode = JsonUtils.Deserialize(manifestText) as Dictionary<string, object>;
            }
            catch (Exception)
            {
                DebugLogs.D.Log("Resources", "Manifest parse error!");
            }

            if (jsonNode != null)
            {
                foreach (var item in jsonNode)
                {
                    int versCode = 0;
                    string crcCode = string.Empty;
                    // An entry is either an object or a bare number. {"Foo.unity3d": {"ver": 12,
                    // "crc": "0"}} gives (12, empty), since "0" means no hash; {"Bar.unity3d": 7}
                    // gives (7, empty); any other value gives (0, empty). Integers arrive as long,
                    // hence the double cast.
                    var subNode = item.Value as Dictionary<string, object>;
                    if (subNode != null)
                    {
                        if (subNode.ContainsKey("ver"))
                        {
                            versCode = (int)(long)subNode["ver"];
                        }

                        if (subNode.ContainsKey("crc"))
                        {
                            crcCode = (string)subNode["crc"];
                            if (crcCode == "0")
                            {
                                crcCode = string.Empty;
                            }
                        }
                    }
                    else if (item.Value is long)
                    {
                        versCode = (int)(long)item.Value;
                    }
                    _assetVersions.Add(item.Key, new Pair<int, string>(versCode, crcCode));
                }
                InitContentLoader();
            }
            else
            {
                // Opens a help page chosen by IsIntVersion before raising the error event.
                StartEvent(EvtLoadingSender.LoadingEvent._0312_manifest_proxy_error);
                if (_container.Use<IConfig>().IsIntVersion)
                {
                    UnityEngine.Application.OpenURL(@"http://forum.example/showthread.php?faq-int");
                }
                else
                {
                    UnityEngine.Application.OpenURL(@"http://forum.example/forumdisplay.php?faq-ru");
                }
                InvokeErrorEvent();
            }
        }

        private void InitContentLoader()
        {
            StopEvent(EvtLoadingSender.LoadingEvent._031_manifest_parse);
            StartEvent(EvtLoadingSender.LoadingEvent._032_content_loading);
            // Resets the counter the manifest retries used, so the content bundle gets its own
            // five retries.
            _currentAttempt = 0;
            StartContentLoading(0);
        }

        private void StartContentLoading(int timeToStart)
        {
            string currentContentName = GetCurrentContentName();
            // The manifest must list the content bundle under its name with the .unity3d
            // extension; otherwise the dictionary indexer throws.
            string contentUrl = ResourceQueue.GetBundleUrl(currentContentName + ".unity3d",
                                             _assetVersions[currentContentName + ".unity3d"].Key,
                                             _container.Use<IConfig>().CdnURL);
            var request = _container.Use<Network.WebRequestBridge.IRequestFactory>().CreateBundleRequest(
                contentUrl,
                _container.Use<IConfig>().BundleRequestTimeout, _container);

            _contentLoader = new BundleLoader();
            _contentLoader.OnComplete += ProcessContentLoading;
            _contentLoader.OnError += LoaderOnOnError;
            // The loader is labelled CONTENT_NAME whichever build-specific bundle is fetched.
            _contentLoader.Load(request, CONTENT_NAME, timeToStart);
            DebugLogs.D.Log("Resources", string.Format("Start loading content bundle :{0} ver {1}", currentContentName, _assetVersions[currentContentName + ".unity3d"].Key));
        }

        /// <summary>
        /// Uses the same retry scheme as the manifest, on the shared counter.
        /// </summary>
        private void LoaderOnOnError(RequestLoader requestLoader)
        {
            requestLoader.OnComplete -= ProcessContentLoading;
            requestLoader.OnError -= LoaderOnOnError;
            if (_currentAttempt < _retryPauses.Length)
            {
                StartContentLoading(_retryPauses[_currentAttempt]);
                _currentAttempt++;
            }
            else
            {
                _contentLoader = null;
                DebugLogs.D.LogError("Resources", "Content loading fail: " + requestLoader.ErrorMessage);
                InvokeErrorEvent();
            }
        }

        private void ProcessContentLoading(RequestLoader content)
        {
            // Cleared first so UnInit does not dispose a request that has already finished.
            _contentLoader = null;
            if (content == null)
            {
                DebugLogs.D.LogWarning("Resources", "content is null");
                InvokeErrorEvent();
                return;
            }

            if (!(content is BundleLoader))
            {
                DebugLogs.D.LogWarning("Resources", "wrong parameter type: " + content.GetType());
                InvokeErrorEvent();
                return;
            }

            BundleLoader bundle = content as BundleLoader;
            
            if (bundle.AssetBundle == null)
            {
                DebugLogs.D.LogWarning("Resources", "content is null");
                InvokeErrorEvent();
                return;
            }

            StopEvent(EvtLoadingSender.LoadingEvent._032_content_loading);
            StartEvent(EvtLoadingSender.LoadingEvent._033_content_processing);
            var unloaded = false;
            try
            {
                var configName = GetCurrentContentName();
                UnityEngine.TextAsset config = null;
                // The config is a TextAsset named like the bundle itself. Unload(false) frees the
                // bundle but keeps the loaded config usable.
                config = bundle.AssetBundle.Load(configName, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
                bundle.AssetBundle.Unload(false);
                // Set right after unloading so the finally block does not unload the bundle a
                // second time.
                unloaded = true;
                TryLoadInternalResourceManifest();
                StopEvent(EvtLoadingSender.LoadingEvent._033_content_processing);
                InvokeInitDoneEvent(ParseContent(config));
            }
            catch (Exception e)
            {
                string downloadUrl;
                string responseContent = ResourceHelper.GetWWWText(bundle, out downloadUrl);

                // The download URL is the preferred detail to log; the response text is used only
                // when there is no URL.
                var detailsContent = downloadUrl ?? responseContent;

                UserEventLog.LogEvent(UserEventType.custom_evt, null,
                    new []
                    {
                        "wrong content loading: " + e.Message,
                        detailsContent ?? string.Empty
                    });

                // If the bundle is gone, a dialog is shown whose OK button reloads the app;
                // otherwise the manager reports an error.
                if (bundle.AssetBundle == null)
                    Locator.DialogManager.ActionListener
                        .ShowOkDialog("Connection error",
                            "The application cannot download data. It's probably due to your network security settings. Please contact the system administrator.",
                                      "OK", (_result) => Locator.Updater.ReloadApp(ReloadResaon.ContentLoadError, true));
                else
                    InvokeErrorEvent();
            }
            finally
            {
                if (!unloaded)
                {
                    bundle.AssetBundle.Unload(false);
                }
                bundle.Close();
            }
        }

        /// <summary>
        /// Turns the XML config into OneRes records, one for each child of the first Resources
        /// element that has attributes, and returns only those marked LoadOnStart. Along the way it
        /// refills _resInBundles with the assets listed for each bundle and adds names to
        /// _uncachedBundles and _unloadable. A null config throws ArgumentNullException, which
        /// ProcessContentLoading catches.
        /// </summary>
        private List<OneRes> ParseContent(UnityEngine.TextAsset config)
        {
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            DebugLogs.D.Log("Resources", "ParseContent");

            StartEvent(EvtLoadingSender.LoadingEvent._040_content_parse);
            // clear data from previous level
            var ratio = new Random(Environment.TickCount);
            var resources = new List<OneRes>();
            var content = new XmlDocument();
            // A null resolver stops the parser from fetching external DTDs or entities.
            content.XmlResolver = null;
            content.Load(new System.IO.MemoryStream(System.Text.UTF8Encoding.UTF8.GetBytes(config.text)));
            _resInBundles = new Dictionary<string, List<AssetInfo>>();
            var node1 = content.GetElementsByTagName("Resources")[0];
            foreach (XmlNode node in node1)
            {
                if (node == null || node.Attributes == null)
                {
                    continue;
                }

                var res = new OneRes();
                var attr = node.Attributes["path"];
                // The path attribute names the bundle; without it, the element name is used.
                res.Name = attr != null ? attr.Value : node.Name;
                res.Version = 0;
                // A length above 8 leaves at least one character before the 8-character extension
                // that is cut off. For example, "Map.unity3d" becomes "MapLow.unity3d", which is
                // used only if the manifest lists it.
                if (HardwareManager.Instance.IsLowDevice && res.Name.Length > 8) //$"{0}.Low" <-- so length >= 8
                {
                    var extention = ".unity3d";
                    var bundle = res.Name.Substring(0, res.Name.Length - extention.Length);
                    var lowName = bundle + "Low" + extention;
                    if (_assetVersions.ContainsKey(lowName))
                    {
                        // Next(100) gives 0 to 99, so values of 20 and up, four cases in five,
                        // take the low variant.
                        var chance = ratio.Next(100);
                        //Just In case something is temporary wrong in config.
                        if (chance >= 20)
                        {
                            res.Name = lowName;
                        }
                    }
                }
                // The version comes from the manifest first, then from GetInternalBundleVersion.
                // With neither, the resource keeps version 0 and a warning is logged.
                if (!_assetVersions.ContainsKey(res.Name))
                {
                    // в конфиге отдельного ресурса нет, ищем в древе файл конфигурации

                    var version = GetInternalBundleVersion(res.Name);

                    if (version == null)
                    {
                        DebugLogs.D.LogWarning("Resources", "Try to get content without version : " + res.Name);
                        
                    }
                    else
                    {
                        res.Version = version.Value;
                    }

                }
                else
                {
                    res.Version = _assetVersions[res.Name].Key;
                }
                if (node.Attributes["LoadOnStart"] != null)
                {
                    // Convert.ToBoolean accepts only true or false, in any case, and throws
                    // FormatException for other text, which ProcessContentLoading catches.
                    res.LoadOnStart = Convert.ToBoolean(node.Attributes["LoadOnStart"].Value);
                    if (res.Name.Contains("ShopIcons.unity3d"))
                    {
                        DebugLogs.D.Log("Resources", "Force load shop atlas");
                        // The shop icon bundle gets a done callback that requests the shop_icons
                        // resource with an empty handler.
                        res.OnDone.Add(() =>
                            {
                                ResourceStorage.Instance.Get("shop_icons", _g => { });
                            });
                    }
                }
                if (node.Attributes["UnloadBundle"] != null)
                {
                    res.UnloadBundle = Convert.ToBoolean(node.Attributes["UnloadBundle"].Value);

                    if (res.UnloadBundle)
                    {
                        _uncachedBundles.Add(res.Name);
                    }
                }
                if (res.LoadOnStart)
                {
                    _unloadable.Add(res.Name);
                }
                // A bundle named twice keeps the asset list from its first element.
                if (!_resInBundles.ContainsKey(res.Name))
                {
                    var assetsInBundle = new List<AssetInfo>();
                    // Each child element is parsed by LocalResourceLoader, and children it returns
                    // null for are skipped.
                    foreach (XmlNode assetNode in node)
                    {
                        AssetInfo ai = Local.LocalResourceLoader.ParseAssetInfoFromXml(assetNode);
                        if (ai != null)
                        {
                            assetsInBundle.Add(ai);
                        }
                    }
                    _resInBundles.Add(res.Name, assetsInBundle);
                }
                if (res.LoadOnStart)
                {
                    resources.Add(res);
                }
            }
            StopEvent(EvtLoadingSender.LoadingEvent._040_content_parse);
            // Opens the bundle-loading stage, which is not closed here.
            StartEvent(EvtLoadingSender.LoadingEvent._050_load_bundles);
            return resources;
        }

        // посылаем сообщения о старте события в папаратти и время старта
        private void StartEvent(EvtLoadingSender.LoadingEvent _event)
        {
            // Logs the stage as started with progress 000 and time 0, and starts a timer keyed by
            // the event name.
            UserEventLog.LogEvent(UserEventType.loading_evt, null, new[] { _event.ToString(), "000", "0" });
            TimeTracker.Instance.Start(_event.ToString());
        }

        // посылаем сообщения о завершении события в папарацци и время выполнения
        private void StopEvent(EvtLoadingSender.LoadingEvent _event)
        {
            // Closes the stage with progress 100 and the elapsed time read from the timer that
            // StartEvent began under the same name.
            UserEventLog.LogEvent(UserEventType.loading_evt, null,
                new[] { _event.ToString(), "100", TimeTracker.Instance.End(_event.ToString()).ToString()});
        }

        /// <summary>
        /// Web builds are checked first, then the HD iOS builds, then Android, which is matched by
        /// two build types or by the platform id. Any other build gets CONTENT_NAME.
        /// </summary>
        private string GetCurrentContentName()
        {
            var isHDBuild = _container.Use<IConfig>().BuildTypeId == Garsatia.Core.Config.BuildType.iOSHD
                            || _container.Use<IConfig>().BuildTypeId == Garsatia.Core.Config.BuildType.iOS_INT_HD;
            var isAndroidBuild = _container.Use<IConfig>().BuildTypeId == Garsatia.Core.Config.BuildType.Android
                                 || _container.Use<IConfig>().BuildTypeId == Garsatia.Core.Config.BuildType.Android_INT
                                 || _container.Use<IConfig>().PlatformId == Garsatia.Core.Config.RunPlatform.Amazon;
            var isWebBuild = _container.Use<IConfig>().BuildTypeId == Garsatia.Core.Config.BuildType.Web;

            if (isWebBuild)
                return CONTENT_WEB_NAME;

            return isHDBuild ? CONTENT_HD_NAME : isAndroidBuild ? CONTENT_ANDROID_NAME : CONTENT_NAME;
        }

        public override bool IsUnCached(string name)
        {
            return _uncachedBundles.Contains(name);
        }

        /// <summary>
        /// Answers from the LoadOnStart names, not from UnloadBundle.
        /// </summary>
        public override bool IsUnloadable(string name)
        {
            return _unloadable.Contains(name);
        }

        #endregion
    }
}
