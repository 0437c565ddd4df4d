/*
 * Loads the remote bundle catalogue in two network stages and then answers lookups from it. Init
 * fetches a JSON manifest of per-bundle versions and CRCs on a retry schedule. A parsed manifest
 * starts the download of the platform's content bundle, whose versioned URL comes from that
 * bundle's manifest entry. The XML text asset inside the bundle lists every bundle and its assets,
 * and ParseContent turns it into the start-up load list handed to InvokeInitDoneEvent. The query
 * overrides read mAssetVersions and mResInBundles, so they give -1, null or empty results until
 * loading has finished.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using PriteRen.Loading.Local;
using JsonFx.Json;
using Network.WebRequestBridge;
using UnityEngine;
using System;
using System.Linq;

namespace PriteRen.Loading.CDN
{
    public class ResourceManager : Loading.ResourceManager
    {
        /// <summary>
        /// Bundle name to (version, crc) from the manifest; version is -1 and crc empty when the
        /// manifest entry lacks them.
        /// </summary>
        private Dictionary<string, Pair<int, string>> mAssetVersions = new Dictionary<string, Pair<int, string>>();
        /// <summary>
        /// Index into mRetryPauses for whichever stage, manifest or content, is retrying; reset to
        /// 0 at the start of each stage.
        /// </summary>
        private int mCurrentAttempt;
        private RawLoader mManifestLoader;
        private BundleLoader mContentLoader;

        /// <summary>
        /// Bundle name, after any low-device substitution, to the assets the content XML lists
        /// inside it.
        /// </summary>
        private Dictionary<string, List<AssetInfo>> mResInBundles = new Dictionary<string, List<AssetInfo>>();
        /// <summary>
        /// Names of bundles marked UnloadBundle="true", reported by IsUnCached.
        /// </summary>
        private List<string> mUncachedBundles = new List<string>();
        /// <summary>
        /// Names of bundles loaded at start, reported by IsUnloadable.
        /// </summary>
        private List<string> mUnloadable = new List<string>();

        /// <summary>
        /// Delays for successive retries: the first failure retries with 1, the second with 4, the
        /// third with 8, and the fourth raises the error event, so each stage gets four tries in
        /// all.
        /// </summary>
        private readonly int[] mRetryPauses = { 1, 4, 8 };

        /// <summary>
        /// Same lookup as GetBundleVersionByName; -1 means either no manifest entry or an entry
        /// without a version.
        /// </summary>
        public int GetResourceVersion(string _resName)
        {
            return mAssetVersions.ContainsKey(_resName) ? mAssetVersions[_resName].Key : -1;
        }

        /// <summary>
        /// Entry point; the first manifest attempt starts with no delay.
        /// </summary>
        public override void Init()
        {
            mCurrentAttempt = 0;
            StopEvent(EvtLoadingSender.LoadingEvent._020_unload_bundles);
            StartEvent(EvtLoadingSender.LoadingEvent._030_manifest_loading);
            StartManifestLoading(0);
        }

        /// <summary>
        /// Disposes the request of any loader still in flight; completion and final-failure paths
        /// null these fields, so finished stages are skipped.
        /// </summary>
        public override void UnInit()
        {
            if (mContentLoader != null)
                mContentLoader.AWebRequest.Dispose();
            if (mManifestLoader != null)
                mManifestLoader.AWebRequest.Dispose();
        }

        /// <summary>
        /// A fresh RawLoader is created for every attempt, and the field always holds the latest
        /// one.
        /// </summary>
        private void StartManifestLoading(int _timeToStart)
        {
            AWebRequest _webRequest = WebRequestFactory.Instance.CreateWebRequest(Config.Instance.ManifestURL);
            D.Log("start loading manifest:" + Config.Instance.ManifestURL);
            mManifestLoader = new RawLoader();
            mManifestLoader.OnComplete += ProcessInitialLoading;
            mManifestLoader.OnError += ManifestLoaderOnError;
            mManifestLoader.Load(_webRequest, "manifest", _timeToStart);
        }

        private void ManifestLoaderOnError(RequestLoader _requestLoader)
        {
            // Handlers come off the failed loader before a retry so it can no longer call back
            // into this class.
            mManifestLoader.OnComplete -= ProcessInitialLoading;
            mManifestLoader.OnError -= ManifestLoaderOnError;
            if (mCurrentAttempt < mRetryPauses.Length)
            {
                StartManifestLoading(mRetryPauses[mCurrentAttempt]);
                ++mCurrentAttempt;
            } else
            {
                mManifestLoader = null;
                D.LogError("Manifest loading fail: " + _requestLoader.ErrorMessage);
                InvokeErrorEvent();
            }
        }

        /// <summary>
        /// Reads the raw manifest text and closes the loader whether or not the read succeeds; a
        /// read failure logs its own loading event before the error event.
        /// </summary>
        private void ProcessInitialLoading(RequestLoader _manifest)
        {
            mManifestLoader = null;
            StopEvent(EvtLoadingSender.LoadingEvent._030_manifest_loading);
            StartEvent(EvtLoadingSender.LoadingEvent._031_manifest_parse);
            D.Log("manifest loaded");
            bool ierr = false;
            string manifestText = string.Empty;
            try
            {
                manifestText = _manifest.RawData;
            }
            catch (Exception e)
            {
                D.LogError("ManifestParse: " + e.Message);
                ierr = true;
            }
            finally
            {
                _manifest.Close();
            }

            if (ierr)
            {
                StartEvent(EvtLoadingSender.LoadingEvent._0311_manifest_get_text_error);
                InvokeErrorEvent();
                return;
            }

            ParseJSONManifrest(manifestText);
        }

        /// <summary>
        /// Expects a JSON object whose values are either an object with optional "ver" and "crc"
        /// fields or a bare number used as the version, e.g.
        /// {"A.unity3d":{"ver":7,"crc":"1a2b"},"B.unity3d":3} gives A=(7,"1a2b") and B=(3,"").
        /// </summary>
        private void ParseJSONManifrest(string _manifestText)
        {
            if (string.IsNullOrEmpty(_manifestText))
            {
                StartEvent(EvtLoadingSender.LoadingEvent._0313_manifest_string_empty);
                InvokeErrorEvent();
                return;
            }

            // Rebuilt on each parse, so entries from an earlier manifest do not survive.
            mAssetVersions = new Dictionary<string, Pair<int, string>>();
            Dictionary<string, object> jObject = null;
            try
            {
                // A syntax error is only logged; jObject stays null and control falls into the
                // error branch below, as it does for valid JSON whose root is not an object.
                jObject = JsonReader.Deserialize(_manifestText) as Dictionary<string, object>;
            } catch (JsonDeserializationException)
            {
                D.Log("Manifest parse error!");
            }

            if (jObject != null)
            {
                foreach (var item in jObject)
                {
                    int ver = -1;
                    string crc32 = string.Empty;
                    var jSubItem = item.Value as Dictionary<string, object>;
                    if (jSubItem != null)
                    {
                        if (jSubItem.ContainsKey("ver"))
                            ver = (int)Convert.ToInt64(jSubItem["ver"]);
                        if (jSubItem.ContainsKey("crc"))
                        {
                            crc32 = (string) jSubItem["crc"];
                            // A crc of "0" is stored as empty, the same as an absent crc.
                            if (crc32 == "0") crc32 = string.Empty; 
                        }
                    }
                    else if (item.Value is long || item.Value is int)
                        ver = (int)Convert.ToInt64(item.Value);
                    mAssetVersions.Add(item.Key, new Pair<int, string>(ver, crc32));

                }
                // Content loading starts only after every manifest entry is stored, because the
                // content URL reads its version from mAssetVersions.
                InitContentLoader();
            }
            else
            {
                // An unparsable manifest opens one of two help pages in the browser, picked by
                // build type, before the error event.
                StartEvent(EvtLoadingSender.LoadingEvent._0312_manifest_proxy_error);
                if (Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.iOS_INT || Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.iOS_INT_HD || Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.Android_INT)
                    Application.OpenURL("http://forum.example/showthread.php?faq-en");
                else Application.OpenURL("http://forum.example/forumdisplay.php?faq-ru");
                InvokeErrorEvent();
            }
        }

        private void InitContentLoader()
        {
            StopEvent(EvtLoadingSender.LoadingEvent._031_manifest_parse);
            StartEvent(EvtLoadingSender.LoadingEvent._032_content_loading);
            mCurrentAttempt = 0;
            StartContentLoading(0);
        }

        private void StartContentLoading(int _timeToStart)
        {
            string contentName = GetCurrentContentName();
            // The content bundle's manifest entry, keyed by its name plus ".unity3d", must exist;
            // otherwise the dictionary indexer throws KeyNotFoundException before any request is
            // made.
            AWebRequest webRequest = WebRequestFactory.Instance.CreateBundleRequest(ResourceQueue.GetBundleUrl(contentName + ".unity3d", mAssetVersions[contentName + ".unity3d"].Key, Config.Instance.CdnURL));
            mContentLoader = new BundleLoader();
            mContentLoader.OnComplete += ProcessContentLoading;
            mContentLoader.OnError += LoaderOnOnError;
            // The loader is registered under CONTENT_NAME whichever platform variant is being
            // fetched.
            mContentLoader.Load(webRequest, CONTENT_NAME, _timeToStart);
            D.Log("Start loading content bundle : " + contentName);
        }

        /// <summary>
        /// Retries the content bundle on the same pause schedule as the manifest;
        /// StartContentLoading builds a new BundleLoader for each try.
        /// </summary>
        private void LoaderOnOnError(RequestLoader _requestLoader)
        {
            _requestLoader.OnComplete -= ProcessInitialLoading;
            _requestLoader.OnError -= ManifestLoaderOnError;
            if (mCurrentAttempt < mRetryPauses.Length)
            {
                StartContentLoading(mRetryPauses[mCurrentAttempt]);
                ++mCurrentAttempt;
            } else
            {
                mContentLoader = null;
                D.LogError("Content loading fail: " + _requestLoader.ErrorMessage);
                InvokeErrorEvent();
            }
        }

        /// <summary>
        /// Validates the loader result, reads the content XML out of the bundle and passes the
        /// parsed start-up list to InvokeInitDoneEvent; each failed check raises the error event
        /// instead.
        /// </summary>
        private void ProcessContentLoading(RequestLoader _content)
        {
            mContentLoader = null;
            if (_content == null)
            {
                D.LogWarning("content is null");
                InvokeErrorEvent();
                return;
            }

            if (!(_content is BundleLoader))
            {
                D.LogWarning("wrong parameter type: " + _content.GetType());
                InvokeErrorEvent();
                return;
            }

            var bundle = _content as BundleLoader;
            if (bundle.AssetBundle == null)
            {
                D.LogWarning("content is null");
                InvokeErrorEvent();
                return;
            }

            StopEvent(EvtLoadingSender.LoadingEvent._032_content_loading);
            StartEvent(EvtLoadingSender.LoadingEvent._033_content_processing);
            try
            {
                var contentName = GetCurrentContentName();
                // The text asset inside the bundle has the content name, without the ".unity3d"
                // extension used in the URL.
                var content = bundle.AssetBundle.Load(contentName, typeof(TextAsset)) as TextAsset;
                // Unload(false) frees the bundle but keeps the loaded TextAsset usable for
                // ParseContent below.
                bundle.AssetBundle.Unload(false);
                StopEvent(EvtLoadingSender.LoadingEvent._033_content_processing);
                
                // ParseContent runs inside the try, so XML errors also land in the catch.
                InvokeInitDoneEvent(ParseContent(content));
                
            } catch (Exception exc)
            {
                string errorMessage;
                // Logs the loader's error message when there is one, otherwise the response text,
                // to show what came back instead of a usable bundle.
                string wwwText = ResourceHelper.GetWWWText(bundle, out errorMessage);
                string resultMessage = errorMessage ?? wwwText;
                UserEventLog.LogEvent(UserEventType.custom_evt, null, new[]
                { "wrong content loading: " + exc.Message, resultMessage ?? string.Empty });
                // When no bundle is present, a dialog whose OK button reloads the app replaces the
                // usual error event.
                if (bundle.AssetBundle == null)
                {
                    Locator.DialogManager.ActionListener.ShowOkDialog("Connection error", "The application cannot download data. It's probably due to your network security settings. Please contact the system administrator.",
                        "OK", delegate (bool _result) { Locator.Updater.ReloadApp("Content loading error", true); });
                }
                else
                    InvokeErrorEvent();
            } finally
            {
                // The bundle loader is closed on success and failure alike.
                bundle.Close();
            }
        }

        /// <summary>
        /// Treats each child of the first Resources element as one bundle, fills mResInBundles and
        /// the two name lists, and returns only bundles with LoadOnStart="true"; a null TextAsset
        /// yields an empty list.
        /// </summary>
        private List<OneRes> ParseContent(TextAsset _config)
        {
            D.Log("ParseContent");
            StartEvent(EvtLoadingSender.LoadingEvent._040_content_parse);
            // Seeded from the tick count, so low-device substitution varies between runs.
            var random = new System.Random(Environment.TickCount);
            List<OneRes> resources = new List<OneRes>();
            var xml = new XmlDocument();
            // With no resolver, loading the XML does not fetch external DTDs or entities.
            xml.XmlResolver = null;
            var doc = _config;
            if (doc == null)
                return new List<OneRes>();
            var encodedString = System.Text.Encoding.UTF8.GetBytes(doc.text);
            var memoryStream = new MemoryStream(encodedString);
            xml.Load(memoryStream);
            mResInBundles = new Dictionary<string, List<AssetInfo>>();
            XmlNode resNode = xml.GetElementsByTagName("Resources")[0];
            foreach (XmlNode node in resNode)
            {
                // Non-element children such as comments or text have null Attributes and are
                // skipped.
                if (node == null || node.Attributes == null)
                    continue;
                var oneRes = new OneRes();
                XmlAttribute path = node.Attributes["path"];
                oneRes.mName = path != null ? path.Value : node.Name;
                oneRes.mVersion = 1;

                // On low devices the last eight characters, the length of ".unity3d", become
                // "Low.unity3d", e.g. Ui.unity3d becomes UiLow.unity3d. If the manifest lists that
                // variant it is used 80% of the time, since Next(100) gives 0 to 99 and 80 of
                // those values are 20 or above.
                if (HardwareManager.Instance.IsLowDevice && oneRes.mName.Length > 8)
                {
                    string ending = ".unity3d";
                    var name = oneRes.mName.Substring(0, oneRes.mName.Length - ending.Length);
                    var lowName = name + "Low" + ending;
                    if (mAssetVersions.ContainsKey(lowName))
                    {
                        int probe = random.Next(100);
                        if (probe >= 20)
                        {
                            oneRes.mName = lowName;
                        }
                    }
                }

                // Without a manifest entry the bundle keeps version 1.
                if (!mAssetVersions.ContainsKey(oneRes.mName))
                {
                    D.LogWarning("Try to get content without version : " + oneRes.mName);
                }
                else
                {
                    oneRes.mVersion = mAssetVersions[oneRes.mName].Key;
                }

                if (node.Attributes["LoadOnStart"] != null)
                {
                    oneRes.mLoadOnStart = Convert.ToBoolean(node.Attributes["LoadOnStart"].Value);
                    // The start-up shop icon bundle also gets an mOnDone callback that requests
                    // shop_icons from ResourceStorage.
                    if (oneRes.mName.Contains("ShopIcons.unity3d"))
                    {
                        D.Log("Force load shop atlas");
                        oneRes.mOnDone.Add(() => ResourceStorage.Instance.Get("shop_icons", _g => { }));
                    }
                }
                if (node.Attributes["UnloadBundle"] != null)
                {
                    oneRes.mUnloadBundle = Convert.ToBoolean(node.Attributes["UnloadBundle"].Value);
                    if (oneRes.mUnloadBundle)
                        mUncachedBundles.Add(oneRes.mName);
                }

                if (oneRes.mLoadOnStart)
                    mUnloadable.Add(oneRes.mName);

                // For a name repeated in the XML only the first node's asset list is kept, though
                // each node can still join the start-up list.
                if (!mResInBundles.ContainsKey(oneRes.mName))
                {
                    var resNames = new List<AssetInfo>();
                    foreach (XmlNode resourceNode in node)
                    {
                        var info = Local.LocalResourceLoader.ParseAssetInfoFromXml(resourceNode);
                        if (info != null)
                            resNames.Add(info);
                    }

                    mResInBundles.Add(oneRes.mName, resNames);
                }

                if (oneRes.mLoadOnStart)
                {
                    resources.Add(oneRes);
                }
            }
            StopEvent(EvtLoadingSender.LoadingEvent._040_content_parse);
            StartEvent(EvtLoadingSender.LoadingEvent._050_load_bundles);
            return resources;
        }

        /// <summary>
        /// Each loading stage is logged to UserEventLog and timed through TimeTracker under the
        /// event's name; StopEvent logs again with the value TimeTracker.End returns for that name.
        /// </summary>
        private void StartEvent(EvtLoadingSender.LoadingEvent _event)
        {
            UserEventLog.LogEvent(UserEventType.loading_evt, null, _event.ToString(), "000", "0");
            TimeTracker.Instance.Start(_event.ToString());
        }
        private void StopEvent(EvtLoadingSender.LoadingEvent _event)
        {
            UserEventLog.LogEvent(UserEventType.loading_evt, null, _event.ToString(), "100", TimeTracker.Instance.End(_event.ToString()).ToString());
        }

        /// <summary>
        /// Web takes precedence; iOS HD builds use the HD content, Android builds the Android
        /// content, and every other build CONTENT_NAME.
        /// </summary>
        private string GetCurrentContentName()
        {
            var isIpad = Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.iOSHD || Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.iOS_INT_HD;
            var isAndroid = Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.Android || Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.Android_INT;
            var isWeb = Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.Web;
            if (isWeb)
                return CONTENT_WEB_NAME;
            else
                return isIpad ? CONTENT_HD_NAME : (isAndroid ? CONTENT_ANDROID_NAME : CONTENT_NAME);
        }

        public override int GetBundleVersionByName(string _name)
        {
            if (mAssetVersions.ContainsKey(_name))
                return mAssetVersions[_name].Key;
            else
                return -1;
        }

        public override bool IsUnCached(string _name)
        {
            return mUncachedBundles.Contains(_name);
        }
        public override bool IsUnloadable(string _name)
        {
            return mUnloadable.Contains(_name);
        }
        /// <summary>
        /// Finds the asset's bundle and returns every asset listed in it, including the asset
        /// itself; unknown assets give an empty list.
        /// </summary>
        public override IEnumerable<AssetInfo> GetNeighbourAssets(string _assetName)
        {
            var bundleName = GetBundleName(_assetName);
            if (string.IsNullOrEmpty(bundleName) || !mResInBundles.ContainsKey(bundleName))
                return new List<AssetInfo>();

            return mResInBundles[bundleName].AsReadOnly();
        }

        /// <summary>
        /// Linear scan over every bundle's asset list; the first match in dictionary enumeration
        /// order wins, and null means no bundle lists the asset.
        /// </summary>
        public override string GetBundleName(string _prefabName)
        {
            foreach (var pair in mResInBundles)
            {
                foreach (var info in pair.Value)
                {
                    if (info.Name == _prefabName)
                    {
                        return pair.Key;
                    }
                }
            }
            D.LogWarning("Asset not found in bundles: " + _prefabName);

            return null;
        }

        public override bool AssetExists(string _assetName)
        {
            return mResInBundles.Any(_pair => _pair.Value.Any(_info => _info.Name == _assetName));
        }

        /// <summary>
        /// Returns a read-only view of the stored list, or a new empty list for unknown bundles.
        /// </summary>
        public override IEnumerable<AssetInfo> GetResourcesNamesFromBundle(string _name)
        {
            if (mResInBundles.ContainsKey(_name))
            {
                return mResInBundles[_name].AsReadOnly();
            }

            return new List<AssetInfo>();
        }

        /// <summary>
        /// Returns an empty string for bundles missing from the manifest or with a "0" crc.
        /// </summary>
        public override string GetBundleCrc(string _bundleName)
        {
            if (!mAssetVersions.ContainsKey(_bundleName))
            {
                Debug.Log("no bundle name in AssetVersions for get crc : " + _bundleName);
                return string.Empty;
            }
            if (mAssetVersions[_bundleName].Data == "0") return string.Empty;
            return mAssetVersions[_bundleName].Data;
        }
    }
}
