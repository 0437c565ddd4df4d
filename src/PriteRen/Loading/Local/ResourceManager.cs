/*
 * Local counterpart of the CDN resource manager that reads the bundle list from an XML asset in
 * the project instead of a downloaded bundle. Init still requests the manifest, but only to pick
 * up the version of the first entry whose name contains "JS.unity3d"; every other version comes
 * from the XML. Each handled outcome (load error, unreadable text, empty text, bad JSON or
 * success) ends in InvokeInitDoneEvent with the ParseContent result, so a missing manifest does
 * not stop initialisation. The query overrides read the mResInBundles and mAssetVersions that
 * ParseContent fills.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using JsonFx.Json;
using Network.WebRequestBridge;
using UnityEngine;
using System.Linq;
using System;

namespace PriteRen.Loading.Local
{
    public class ResourceManager : Loading.ResourceManager
    {
        /// <summary>
        /// Bundle name to (version, crc); filled only in ParseContent, always with an empty crc.
        /// </summary>
        private Dictionary<string, Pair<int, string>> mAssetVersions = new Dictionary<string, Pair<int, string>>();
        /// <summary>
        /// Version for the script bundle taken from the manifest; stays -1 when the manifest is
        /// missing or has no matching key.
        /// </summary>
        private int mScriptVersion = -1;
        private Dictionary<string, List<AssetInfo>> mResInBundles = new Dictionary<string, List<AssetInfo>>();

        public int GetResourceVersion(string _resName)
        {
            return mAssetVersions.ContainsKey(_resName) ? mAssetVersions[_resName].Key : -1;
        }

        /// <summary>
        /// A single attempt with no retry; any failure falls back to the local content list.
        /// </summary>
        public override void Init()
        {
            AWebRequest _webRequest = WebRequestFactory.Instance.CreateWebRequest(Config.Instance.ManifestURL);
            D.Log("start loading manifest:" + Config.Instance.ManifestURL);
            var loader = new BundleLoader();
            loader.OnComplete += ProcessInitialLoading;
            loader.OnError += LoaderOnError;
            loader.Load(_webRequest, "manifest");
        }

        private void LoaderOnError(RequestLoader _requestLoader)
        {
            D.Log("manifest loading error. script version will be in the content file");
            // Unless an earlier manifest set it, mScriptVersion is still -1 here, so the script
            // bundle is recorded with version -1.
            InvokeInitDoneEvent(ParseContent());
        }

        private void ProcessInitialLoading(RequestLoader _manifest)
        {
            D.Log("manifest loaded");
            bool ierr = false;
            string manifestText = string.Empty;
            try
            {
                manifestText = _manifest.RawData;
            }
            catch (Exception e)
            {
                D.Log("ManifestParse: " + e.Message);
                ierr = true;
            }
            finally
            {
                _manifest.Close();
            }

            if ( ierr )
                InvokeInitDoneEvent(ParseContent());
            else
               ParseJSONManifrest(manifestText);
        }

        private void ParseJSONManifrest(string _manifestText)
        {
            // Empty text skips the manifest and reports the local content list as done.
            if (string.IsNullOrEmpty(_manifestText))
            {
                InvokeInitDoneEvent(ParseContent());
                return;
            }
            Dictionary<string, object> jObject = null;
            try
            {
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
                    var jSubItem = item.Value as Dictionary<string, object>;
                    if (jSubItem != null)
                    {
                        if (jSubItem.ContainsKey("ver"))
                            ver = (int) Convert.ToInt64(jSubItem["ver"]);
                    }
                    else if (item.Value is long || item.Value is int)
                        ver = (int) Convert.ToInt64(item.Value);

                    // Only the first key containing "JS.unity3d" matters; the loop stops there and
                    // ignores all other entries.
                    if (item.Key.Contains("JS.unity3d"))
                    {
                        mScriptVersion = ver;
                        break;
                    }
                }
            }
            InvokeInitDoneEvent(ParseContent());
        }

        /// <summary>
        /// Builds the start-up list from Assets/Bundles/&lt;content name&gt;.xml, using the Android
        /// or Web name for those builds and CONTENT_NAME otherwise, with no HD variant; a missing
        /// asset yields an empty list.
        /// </summary>
        private List<OneRes> ParseContent()
        {
            D.Log("ParseContent");
            List<OneRes> resources = new List<OneRes>();
            var xml = new XmlDocument();
            xml.XmlResolver = null;
            var isAndroid = Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.Android || Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.Android_INT;
            var isWeb = Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.Web;
            var resourcesPath = "Assets/Bundles/" + (isAndroid ? CONTENT_ANDROID_NAME : (isWeb ? CONTENT_WEB_NAME : CONTENT_NAME)) + ".xml";
            D.Log("content to load: " + resourcesPath);
            var doc = Resources.LoadAssetAtPath(resourcesPath, typeof(TextAsset)) as TextAsset;
            if (doc == null)
                return new List<OneRes>();
            var encodedString = System.Text.Encoding.UTF8.GetBytes(doc.text);
            var memoryStream = new MemoryStream(encodedString);
            xml.Load(memoryStream);
            mResInBundles = new Dictionary<string, List<AssetInfo>>();
            XmlNode resNode = xml.GetElementsByTagName("Resources")[0];
            foreach (XmlNode node in resNode)
            {
                if (node == null || node.Attributes == null)
                    continue;
                var oneRes = new OneRes();
                XmlAttribute path = node.Attributes["path"];
                oneRes.mName = path != null ? path.Value : node.Name;
                // Bundles default to version 1 when the node has no version attribute.
                oneRes.mVersion = 1;

                int ver;
                int version = 1;
                if (node.Attributes["LoadOnStart"] != null)
                {
                    oneRes.mLoadOnStart = Convert.ToBoolean(node.Attributes["LoadOnStart"].Value);
                    if (oneRes.mName.Contains("ShopIcons.unity3d"))
                    {
                        D.Log("Force load shop atlas");
                        oneRes.mOnDone.Add(() => ResourceStorage.Instance.Get("shop_icons", _g => { }));
                    }
                }

                if (node.Attributes["version"] != null)
                {
                    oneRes.mVersion = ver = Convert.ToInt32(node.Attributes["version"].Value);
                    version = ver;
                }

                // The script bundle's stored version is replaced by the manifest value, e.g. XML
                // version 5 with manifest ver 9 stores 9, while oneRes.mVersion stays 5.
                if (oneRes.mName.Contains("JS.unity3d"))
                {
                    version = mScriptVersion;
                }

                // For a name repeated in the XML, the first node's asset list is kept.
                if (!mResInBundles.ContainsKey(oneRes.mName))
                {
                    var resNames = new List<AssetInfo>();
                    foreach (XmlNode resourceNode in node)
                    {
                        var info = LocalResourceLoader.ParseAssetInfoFromXml(resourceNode);
                        if (info != null)
                            resNames.Add(info);
                    }

                    mResInBundles.Add(oneRes.mName, resNames);
                }
                
                if (oneRes.mLoadOnStart)
                {
                    resources.Add(oneRes);
                }

                // The first node for a name adds its entry. A later node with a positive version
                // overwrites the version and keeps the stored crc, and one with version zero or
                // less leaves the entry unchanged.
                if (!mAssetVersions.ContainsKey(oneRes.mName))
                {
                    mAssetVersions.Add(oneRes.mName, new Pair<int, string>(version, string.Empty));
                }
                else if (oneRes.mVersion > 0)
                {
                    mAssetVersions[oneRes.mName] = new Pair<int, string>(version, mAssetVersions[oneRes.mName].Data);
                }
            }
            return resources;
        }

        /// <summary>
        /// Returns -1 for names ParseContent has not stored.
        /// </summary>
        public override int GetBundleVersionByName(string _name)
        {
            if (mAssetVersions.ContainsKey(_name))
                return mAssetVersions[_name].Key;
            else
                return -1;
        }

        /// <summary>
        /// Local bundles are never reported as uncached or unloadable.
        /// </summary>
        public override bool IsUnCached(string _name)
        {
            return false;
        }
        public override bool IsUnloadable(string _name)
        {
            return false;
        }
        /// <summary>
        /// Returns every asset of the bundle holding _assetName, or an empty list when no bundle
        /// lists it.
        /// </summary>
        public override IEnumerable<AssetInfo> GetNeighbourAssets(string _assetName)
        {
            var bundleName = GetBundleName(_assetName);
            if (string.IsNullOrEmpty(bundleName) || !mResInBundles.ContainsKey(bundleName))
                return new List<AssetInfo>();

            return mResInBundles[bundleName].AsReadOnly();
        }

        /// <summary>
        /// Linear scan; the first bundle in enumeration order that lists the asset wins, otherwise
        /// it logs a warning and returns null.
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
        /// Nothing to release, as the manifest loader is not kept in a field.
        /// </summary>
        public override void UnInit()
        {
        }

        public override IEnumerable<AssetInfo> GetResourcesNamesFromBundle(string _name)
        {
            if (mResInBundles.ContainsKey(_name))
            {
                return mResInBundles[_name].AsReadOnly();
            }

            return new List<AssetInfo>();
        }

        /// <summary>
        /// Unlike the other lookups, this expects the name to have been stored by ParseContent,
        /// otherwise the indexer throws KeyNotFoundException; for stored names the result is always
        /// empty.
        /// </summary>
        public override string GetBundleCrc(string _bundleName)
        {
            if (mAssetVersions[_bundleName].Data == "0") return string.Empty;
            return mAssetVersions[_bundleName].Data;
        }
    }
}
