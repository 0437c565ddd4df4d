/*
 * Downloads a JSON manifest to learn the script bundle's version, then downloads a
 * platform-specific content bundle whose XML config lists bundles and their assets. Control runs
 * Init, then ProcessInitialLoading or LoaderOnError, then ParseJSONManifrest, then
 * InitContentLoader, ProcessContentLoading and ParseContent, ending in the init-done event with
 * the load-on-start bundles. Every manifest outcome that reaches these handlers goes on to content
 * loading, so a failed manifest only leaves the script version at -1. The lookup methods read
 * dictionaries that ParseContent fills, so before parsing they return -1, null or empty results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using PriteRen.Loading.Local;
using UnityEngine;

namespace PriteRen.Loading.Remote
{
	using AWebRequest = Network.WebRequestBridge.AWebRequest;
	using WebRequestFactory = Network.WebRequestBridge.WebRequestFactory;

	public class ResourceManager : PriteRen.Loading.ResourceManager
	{
		/// <summary>
		/// Bundle name to version (Key) and a string (Data) that GetBundleCrc returns; this class
		/// itself only ever writes String.Empty to Data or keeps the old Data.
		/// </summary>
		private Dictionary<string, Pair<int, string>> mAssetVersions = new Dictionary<string, Pair<int, string>>();
		/// <summary>
		/// Bundle name to its asset list; ParseContent replaces the whole dictionary on each parse.
		/// </summary>
		private Dictionary<string, List<AssetInfo>> mResInBundles = new Dictionary<string, List<AssetInfo>>();
		/// <summary>
		/// Each parse appends names without checking for duplicates; only Contains reads the list,
		/// so duplicates change no result.
		/// </summary>
		private List<string> mUncachedBundles = new List<string>();
		private List<string> mUnloadable = new List<string>();
		/// <summary>
		/// Stays -1 until the manifest has a key containing "JS.unity3d".
		/// </summary>
		private int mScriptVersion = -1;

		public ResourceManager()
		{

		}
		
		public int GetResourceVersion(string _resName)
		{
			return this.mAssetVersions.ContainsKey(_resName) ? this.mAssetVersions[_resName].Key : -1;
		}

		public override void Init()
		{
			AWebRequest www = WebRequestFactory.Instance.CreateWebRequest(Config.Instance.ManifestURL);
			
			D.Log("start loading manifest:" + Config.Instance.ManifestURL);
			
			BundleLoader loader = new BundleLoader();
			loader.OnComplete += ProcessInitialLoading;
			loader.OnError += LoaderOnError;
			loader.Load(www, "manifest");
		}

		private void LoaderOnError(RequestLoader _requestLoader)
		{
			D.Log("manifest loading error. script version will be in the content file");
			this.InitContentLoader();
		}

		private void ProcessInitialLoading(RequestLoader _manifest)
		{
			D.Log("manifest loaded");
			
			bool error = false;
			string strManifest = String.Empty;
			try
			{
				// If reading RawData throws, the manifest is skipped, but the loader is still
				// closed in finally.
				strManifest = _manifest.RawData;
			}
			catch (Exception e)
			{
				D.Log("ManifestParse: " + e.Message);
				error = true;
			}
			finally
			{
				_manifest.Close();
			}
			
			if (!error)
			{
				this.ParseJSONManifrest(strManifest);
				return;
			}

			this.InitContentLoader();
		}

		private void ParseJSONManifrest(string _manifestText)
		{
			// An empty manifest goes straight to content loading, so the script version stays -1.
			if (string.IsNullOrEmpty(_manifestText))
			{
				InitContentLoader();
				return;
			}
			
			Dictionary<string, object> res = null;
			try
			{
				// A deserialization error leaves res null, so the loop is skipped and content
				// loading starts anyway.
				res = JsonFx.Json.JsonReader.Deserialize(_manifestText) as Dictionary<string, object>;
			}
			catch (JsonFx.Json.JsonDeserializationException)
			{
				D.Log("Manifest parse error!");
			}
			if (res != null)
			{
				// Each value is either an object with a "ver" field or a bare number. The loop
				// stops at the first key containing "JS.unity3d", for example {"JS.unity3d":
				// {"ver": 12}} gives 12. A matching key with no usable version sets -1.
				foreach (var item in res)
				{
					int resver = -1;

					Dictionary<string, object> dico = item.Value as Dictionary<string, object>;
					if (dico != null)
					{
						if (dico.ContainsKey("ver"))
						{
							// JsonFx may produce a long here instead of an int; both are read
							// through Convert.ToInt64.
							resver = (int)Convert.ToInt64(dico["ver"]);
						}
					}
					else if (item.Value is long || item.Value is int)
					{
						resver = (int)Convert.ToInt64(item.Value);
					}
					
					if (item.Key.Contains("JS.unity3d"))
					{
						this.mScriptVersion = resver;
						break;
					}
				}
			}
			
			InitContentLoader();
		}

		private void InitContentLoader()
		{
			string name = GetCurrentContentName();
			// The URL is BaseURL + platform content name + ".unity3d". A failure here raises the
			// error event directly and is not retried.
			var www = WebRequestFactory.Instance.CreateBundleRequest(Config.Instance.BaseURL + name + ".unity3d");
			var loader = new BundleLoader();
			loader.OnComplete += ProcessContentLoading;
			loader.OnError += _loader => this.InvokeErrorEvent();
			loader.Load(www, CONTENT_NAME);
			
			D.Log("Start loading content bundle : " + name);
		}

		private void ProcessContentLoading(RequestLoader _content)
		{
			if (_content == null)
			{
				D.LogWarning("content is null");
				this.InvokeErrorEvent();
				return;
			}
			
			if (!(_content is BundleLoader))
			{
				D.LogWarning("wrong parameter type: " + _content.GetType());
				this.InvokeErrorEvent();
				return;
			}

			var requestLoader = _content as BundleLoader;
			
			if (requestLoader.AssetBundle == null)
			{
				D.LogWarning("content is null");
				this.InvokeErrorEvent();
				return;
			}
			
			try
			{
				var name = GetCurrentContentName();
				// The config is a TextAsset with the same name as the bundle. Unity's
				// Unload(false) frees the bundle but keeps the loaded asset. A missing asset gives
				// null, and ParseContent then returns an empty list.
				var config = requestLoader.AssetBundle.Load(name, typeof(TextAsset)) as TextAsset;
				requestLoader.AssetBundle.Unload(false);
				this.InvokeInitDoneEvent(ParseContent(config));
			}
			catch (Exception ioe)
			{
				string error;
				// The request's error text, or its body if there is none, goes to the event log
				// only.
				string text = ResourceHelper.GetWWWText(requestLoader, out error);
				string errorText = error ?? text;

				UserEventLog.LogEvent(UserEventType.custom_evt, null,
				                      "wrong content loading: " + ioe.Message, errorText ?? string.Empty);

				// The reload dialog appears only when the bundle itself is missing; a parse
				// failure raises the error event.
				if (requestLoader.AssetBundle == null)
				{
					Locator.DialogManager.ActionListener.ShowOkDialog("Connection error",
					                                                  "The application cannot download data. It's probably due to your network security settings. Please contact the system administrator.",
					                                                  "OK", delegate { Locator.Updater.ReloadApp("Content loading error", true); });
				}
				else
				{
					this.InvokeErrorEvent();
				}
			}
			finally
			{
				// Runs after success and after both catch branches.
				requestLoader.Close();
			}
		}

		/// <summary>
		/// Returns only the bundles flagged LoadOnStart. It also fills mResInBundles and
		/// mAssetVersions and appends to the uncached and unloadable lists.
		/// </summary>
		private List<OneRes> ParseContent(TextAsset _config)
		{
			D.Log("ParseContent");

			// The seed is the tick count, so the low-quality choice below can differ from run to
			// run.
			var rnd = new System.Random(Environment.TickCount);

			List<OneRes> result = new List<OneRes>();
			XmlDocument doc = new XmlDocument();
			TextAsset xml = _config;
			if (xml == null)
			{
				return new List<OneRes>();
			}
			byte[] bxml = Encoding.UTF8.GetBytes(xml.text);
			System.IO.MemoryStream ms = new System.IO.MemoryStream(bxml);
			doc.Load(ms);

			this.mResInBundles = new Dictionary<string, List<AssetInfo>>();

			XmlNodeList xmlNodeList = doc.GetElementsByTagName("Resources");
			// If there is no <Resources> element, xmlNodeList[0] is null and the foreach throws.
			// ProcessContentLoading catches this and raises the error event.
			XmlNode bundles = xmlNodeList[0];
			foreach (XmlNode nodeBundle in bundles)
			{
				if (nodeBundle == null || nodeBundle.Attributes == null)
				{
					continue;
				}
				OneRes bundle = new OneRes();
				// Every later step, including dictionary keys, uses this name, which may be the
				// Low variant picked below.
				bundle.mName = nodeBundle.Attributes["path"] != null ? nodeBundle.Attributes["path"].Value : nodeBundle.Name;
				bundle.mVersion = 1;

				int ver = 1;

				// ".unity3d" has eight characters, so the length check keeps the substring
				// non-empty. For example, "Textures.unity3d" becomes "TexturesLow.unity3d". The
				// swap only happens if that name already has a version entry from an earlier
				// element or parse. It then has an 80% chance, because Next(100) >= 20 for 80 of
				// its 100 values.
				if (HardwareManager.Instance.IsLowDevice && bundle.mName.Length > 8)
				{
					string istexture = bundle.mName.Substring(0, bundle.mName.Length - ".unity3d".Length);
					var istreambundle=  istexture + "Low.unity3d";
					if (mAssetVersions.ContainsKey(istreambundle))
					{
						int v = rnd.Next(100);
						if (v >= 20)
							bundle.mName = istreambundle;
					}
				}
				// bundle version in xml config
				if (nodeBundle.Attributes["version"] != null)
				{
					// A non-numeric value throws here; ProcessContentLoading catches it and raises
					// the error event.
					ver = bundle.mVersion = System.Convert.ToInt32(nodeBundle.Attributes["version"].Value);

					// A forced reload or a negative version stores -1 for a known bundle. The
					// final update at the end of the loop only runs when mVersion > 0, so for a
					// negative version the -1 stays; with ReloadBundles it is not overwritten.
					if (Config.Instance.ReloadBundles || ver < 0)
					{
						if (this.mAssetVersions.ContainsKey(bundle.mName))
						{
							this.mAssetVersions[bundle.mName] = new Pair<int, string>(-1, this.mAssetVersions[bundle.mName].Data);
						}
						else
						{
							// A new bundle stores its own possibly negative version, and the final
							// ContainsKey check then skips adding it again.
							this.mAssetVersions.Add(bundle.mName, new Pair<int, string>(bundle.mVersion, String.Empty));
						}
					}
				}

				// script version from unity manifest!
				if(bundle.mName.Contains("JS.unity3d"))
				{
					// Only ver is replaced; mVersion keeps the XML value, which still decides the
					// final update below.
					ver = this.mScriptVersion;
				}

				if (nodeBundle.Attributes["LoadOnStart"] != null)
				{
					// Convert.ToBoolean accepts "true" or "false" in any case and throws on
					// anything else.
					bundle.mLoadOnStart = Convert.ToBoolean(nodeBundle.Attributes["LoadOnStart"].Value);
					if (bundle.mName.Contains("ShopIcons.unity3d"))
					{
						D.Log("Force load shop atlas");

						// Post-loading force-load
						bundle.mOnDone.Add(delegate
						                       	{
													ResourceStorage.Instance.Get("shop_icons", delegate { });
						                       	});
					}
				}
				if (nodeBundle.Attributes["UnloadBundle"] != null)
				{
					bundle.mUnloadBundle = Convert.ToBoolean(nodeBundle.Attributes["UnloadBundle"].Value);
					if (bundle.mUnloadBundle)
					{
						this.mUncachedBundles.Add(bundle.mName);
					}
				}
				// A bundle loaded at start is also reported as unloadable by IsUnloadable.
				if (bundle.mLoadOnStart)
				{
					this.mUnloadable.Add(bundle.mName);
				}
				// When the same name appears twice, the first element's asset list is kept.
				if (!this.mResInBundles.ContainsKey(bundle.mName))
				{
					List<AssetInfo> nodeRes = new List<AssetInfo>();
					foreach (XmlNode res in nodeBundle)
					{
						// Children that ParseAssetInfoFromXml turns into null are dropped.
						AssetInfo item = Local.LocalResourceLoader.ParseAssetInfoFromXml(res);
						if (item != null)
						{
							nodeRes.Add(item);
						}
					}
					this.mResInBundles.Add(bundle.mName, nodeRes);
				}
				if (bundle.mLoadOnStart)
				{
					result.Add(bundle);
				}
				// A first entry stores ver even when it is zero or negative. Existing entries are
				// overwritten only when mVersion > 0 and no forced reload applies, and the CRC/Data
				// part is kept.
				if (!this.mAssetVersions.ContainsKey(bundle.mName))
				{
					this.mAssetVersions.Add(bundle.mName, new Pair<int, string>(ver, String.Empty));
				}
				else if (bundle.mVersion > 0 && !(Config.Instance.ReloadBundles && nodeBundle.Attributes["version"] != null))
				{
					this.mAssetVersions[bundle.mName] = new Pair<int, string>(ver, this.mAssetVersions[bundle.mName].Data);
				}
			}
			return result;
		}
		
		private string GetCurrentContentName()
		{
			bool isHDiOSBuild = Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.iOSHD || 
				Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.iOS_INT_HD;

			bool isAndroidBuild = Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.Android || 
				Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.Android_INT;

			bool isWebBuild = Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.Web;

			if (isWebBuild) 
			{
				return CONTENT_WEB_NAME;
			}

			return isHDiOSBuild ? CONTENT_HD_NAME : (isAndroidBuild? CONTENT_ANDROID_NAME : CONTENT_NAME);
		}

		/// <summary>
		/// Returns -1 for names the content config or the JS bundle never listed.
		/// </summary>
		public override int GetBundleVersionByName(string _name)
		{
			return this.mAssetVersions.ContainsKey(_name) ? this.mAssetVersions[_name].Key : -1;
		}

		public override bool IsUnCached(string _name)
		{
			return this.mUncachedBundles.Contains(_name);
		}

		public override bool IsUnloadable(string _name)
		{
			return this.mUnloadable.Contains(_name);
		}

		public override IEnumerable<AssetInfo> GetNeighbourAssets(string _assetName)
		{
			string bundleName = this.GetBundleName(_assetName);
			// Goes through GetBundleName, so an unknown asset logs a warning and yields an empty
			// list. A known bundle comes back as a read-only view.
			return string.IsNullOrEmpty(bundleName) || !this.mResInBundles.ContainsKey(bundleName) ? new List<AssetInfo>() : (IEnumerable<AssetInfo>)this.mResInBundles[bundleName].AsReadOnly();
		}

		public override string GetBundleName(string _prefabName)
		{
			// Linear scan over all bundles. If two bundles list the same asset, the first one in
			// dictionary order wins.
			foreach (KeyValuePair<string, List<AssetInfo>> current in this.mResInBundles)
			{
				foreach (AssetInfo current2 in current.Value)
				{
					if (current2.Name == _prefabName)
					{
						return current.Key;
					}
				}
			}
			D.LogWarning("Asset not found in bundles: " + _prefabName);
			return null;
		}

		public override bool AssetExists(string _assetName)
		{
			// Runs the same search as GetBundleName but logs nothing when the asset is missing.
			return this.mResInBundles.Any((KeyValuePair<string, List<AssetInfo>> _pair) => _pair.Value.Any((AssetInfo _info) => _info.Name == _assetName));
		}

		public override void UnInit()
		{
		}

		public override IEnumerable<AssetInfo> GetResourcesNamesFromBundle(string _name)
		{
			return this.mResInBundles.ContainsKey(_name) ? (IEnumerable<AssetInfo>)this.mResInBundles[_name].AsReadOnly() : new List<AssetInfo>();
		}

		public override string GetBundleCrc(string _bundleName)
		{
			// An unknown bundle name throws KeyNotFoundException. A Data value of "0" is returned
			// as an empty string.
			return this.mAssetVersions[_bundleName].Data == "0" ? String.Empty : this.mAssetVersions[_bundleName].Data;
		}
	}
}
