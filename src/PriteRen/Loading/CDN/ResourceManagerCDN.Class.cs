/*
 * Loads the remote content description in two stages, each with retries. The first stage reads a
 * JSON manifest that maps bundle names to a version and a checksum. The second reads a content
 * bundle whose text asset lists every bundle and its assets. Init starts the manifest request, and
 * success flows through ProcessInitialLoading and ParseJSONManifrest into InitContentLoader, then
 * through ProcessContentLoading and ParseContent to InvokeInitDoneEvent with the bundles to load
 * at start. The version table, the uncached and unloadable lists and _resInBundles built along the
 * way answer later queries about versions, checksums and asset membership, and each stage is timed
 * by StartEvent/StopEvent pairs.
 */
namespace PriteRen.Loading.CDN
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Xml;

	using JsonFx.Json;

	using UnityEngine;

	using Object = UnityEngine.Object;

	public class ResourceManagerCDN : Loading.ResourceManager
	{
		/// <summary>
		/// Index into mRetryPauses, shared by the manifest and content stages and reset to zero at
		/// the start of each.
		/// </summary>
		private int mCurrentAttempt;

		private RawLoader mManifestLoader;

		private BundleLoader mContentLoader;

		/// <summary>
		/// Bundle name to (version, crc) as read from the manifest; version -1 means the entry had
		/// no usable "ver", and a crc of "0" is stored as empty.
		/// </summary>
		private Dictionary<string, Pair<int, string>> mAssetVersions = new Dictionary<string, Pair<int, string>>();

		private List<string> mUncachedBundles = new List<string>();

		private List<string> mUnloadable = new List<string>();

		/// <summary>
		/// Delays handed to the loaders on retry. Trace: the first request runs with delay 0,
		/// retries follow with 1, 4 and 8, and the fourth failure (mCurrentAttempt == 3) raises the
		/// error event, so each stage makes at most four requests.
		/// </summary>
		private readonly int[] mRetryPauses = new[] { 1, 4, 8 };

		public ResourceManagerCDN()
		{
		}

		public int GetResourceVersion(string _resName)
		{
			return this.mAssetVersions.ContainsKey(_resName) ? this.mAssetVersions[_resName].Key : -1;
		}

		public override void Init()
		{
			this.mCurrentAttempt = 0;
			// Closes the timing of the previous unload stage before the manifest stage opens.
			this.StopEvent(EvtLoadingSender.LoadingEvent._020_unload_bundles);
			this.StartEvent(EvtLoadingSender.LoadingEvent._030_manifest_loading);
			this.StartManifestLoading(0);
		}

		public override void UnInit()
		{
			// Only loaders still in flight are non-null, because each handler clears its field on
			// completion or on final failure.
			if (this.mContentLoader != null)
			{
				this.mContentLoader.AWebRequest.Dispose();
			}

			if (this.mManifestLoader != null)
			{
				this.mManifestLoader.AWebRequest.Dispose();
			}
		}

		private void StartManifestLoading(int _timeToStart)
		{
			Network.WebRequestBridge.AWebRequest webRequest = Network.WebRequestBridge.WebRequestFactory.Instance.CreateWebRequest(Config.Instance.ManifestURL);

			D.Log("start loading manifest:" + Config.Instance.ManifestURL);

			this.mManifestLoader = new RawLoader();
			this.mManifestLoader.OnComplete += this.ProcessInitialLoading;
			this.mManifestLoader.OnError += this.ManifestLoaderOnError;
			this.mManifestLoader.Load(webRequest, "manifest", _timeToStart);
		}

		private void ManifestLoaderOnError(RequestLoader _requestLoader)
		{
			// Detaches the handlers from the failed loader before a new one is created, so the old
			// loader cannot call back again.
			_requestLoader.OnComplete -= this.ProcessInitialLoading;
			_requestLoader.OnError -= this.ManifestLoaderOnError;
			if (this.mCurrentAttempt < this.mRetryPauses.Length)
			{
				this.StartManifestLoading(this.mRetryPauses[this.mCurrentAttempt]);
				this.mCurrentAttempt++;
			}
			else
			{
				this.mManifestLoader = null;

				D.LogError("Manifest loading fail: " + _requestLoader.ErrorMessage);
				this.InvokeErrorEvent();
			}
		}

		private void ProcessInitialLoading(RequestLoader _manifest)
		{
			this.mManifestLoader = null;

			this.StopEvent(EvtLoadingSender.LoadingEvent._030_manifest_loading);
			this.StartEvent(EvtLoadingSender.LoadingEvent._031_manifest_parse);

			D.Log("manifest loaded");

			var err = false;
			var text = string.Empty;
			try
			{
				// Reading RawData can throw; the finally block closes the loader on both paths.
				text = _manifest.RawData;
			}
			catch (Exception e)
			{
				D.LogError("ManifestParse: " + e.Message);
				err = true;
			}
			finally
			{
				_manifest.Close();
			}

			if (err)
			{
				this.StartEvent(EvtLoadingSender.LoadingEvent._0311_manifest_get_text_error);
				this.InvokeErrorEvent();
			}
			else
			{
				this.ParseJSONManifrest(text);
			}
		}

		private void ParseJSONManifrest(string _manifestText)
		{
			if (string.IsNullOrEmpty(_manifestText))
			{
				this.StartEvent(EvtLoadingSender.LoadingEvent._0313_manifest_string_empty);
				this.InvokeErrorEvent();
				return;
			}

			// The table is replaced rather than cleared, so entries from an earlier manifest do
			// not survive a reload.
			this.mAssetVersions = new Dictionary<string, Pair<int, string>>();
			Dictionary<string, object> ver = null;

			try
			{
				ver = JsonReader.Deserialize(_manifestText) as Dictionary<string, object>;
			}
			catch (JsonDeserializationException)
			{
				D.Log("Manifest parse error!");
			}

			if (ver != null)
			{
				foreach (var pair in ver)
				{
					var ver2 = -1;
					var crc = string.Empty;
					// Each entry is either an object or a bare number. Example:
					// {"A.unity3d":{"ver":5,"crc":"0"},"B.unity3d":7} yields A -> (5, "") and B ->
					// (7, "").
					var dict = pair.Value as Dictionary<string, object>;
					if (dict != null)
					{
						if (dict.ContainsKey("ver"))
						{
							// The deserializer may box "ver" as int or long; both are read
							// through Convert.ToInt64.
							ver2 = (int)Convert.ToInt64(dict["ver"]);
						}

						if (dict.ContainsKey("crc"))
						{
							crc = (string)dict["crc"];
							if (crc == "0")
							{
								crc = string.Empty;
							}
						}
					}
					else if (pair.Value is long || pair.Value is int)
					{
						ver2 = (int)Convert.ToInt64(pair.Value);
					}

					this.mAssetVersions.Add(pair.Key, new Pair<int, string>(ver2, crc));
				}

				this.InitContentLoader();
			}
			else
			{
				// A null result from a failed or non-object parse opens a help page chosen by
				// build type, one page for the INT builds and another for all other builds, then
				// raises the error event.
				this.StartEvent(EvtLoadingSender.LoadingEvent._0312_manifest_proxy_error);

				if (Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.iOS_INT || Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.iOS_INT_HD || Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.Android_INT)
				{
					Application.OpenURL("http://forum.gamestudio.example/showthread.php?3348-Frequently-Asked-Questions");
				}
				else
				{
					Application.OpenURL("http://forum.gamestudio-ru.example/forumdisplay.php?35-FAQ-%D0%B8-%D0%B8%D0%BD%D1%81%D1%82%D1%80%D1%83%D0%BA%D1%86%D0%B8%D0%B8-%D0%BA-%D0%B8%D0%B3%D1%80%D0%B5-%D0%97%D0%B5%D0%BC%D0%BB%D0%B8-%D0%94%D1%80%D0%B0%D0%BA%D0%BE%D0%BD%D0%BE%D0%B2");
				}

				this.InvokeErrorEvent();
			}
		}

		private void InitContentLoader()
		{
			this.StopEvent(EvtLoadingSender.LoadingEvent._031_manifest_parse);
			this.StartEvent(EvtLoadingSender.LoadingEvent._032_content_loading);
			this.mCurrentAttempt = 0;
			this.StartContentLoading(0);
		}

		private void StartContentLoading(int _timeToStart)
		{
			var nameContent = this.GetCurrentContentName();

			// The manifest must hold an entry for the content name plus ".unity3d", otherwise the
			// dictionary indexer throws KeyNotFoundException; its version is built into the
			// request URL.
			var webRequest = Network.WebRequestBridge.WebRequestFactory.Instance.CreateBundleRequest(ResourceQueue.GetBundleUrl(nameContent + ".unity3d", this.mAssetVersions[nameContent + ".unity3d"].Key, Config.Instance.CdnURL));

			this.mContentLoader = new BundleLoader();
			this.mContentLoader.OnComplete += this.ProcessContentLoading;
			this.mContentLoader.OnError += this.LoaderOnOnError;

			this.mContentLoader.Load(webRequest, ResourceManager.CONTENT_NAME, _timeToStart);
			D.Log("Start loading content bundle : " + nameContent);
		}

		private void LoaderOnOnError(RequestLoader _requestLoader)
		{
			_requestLoader.OnComplete -= this.ProcessInitialLoading;
			_requestLoader.OnError -= this.ManifestLoaderOnError;
			// Same retry schedule as the manifest stage, counted from zero again by
			// InitContentLoader.
			if (this.mCurrentAttempt < this.mRetryPauses.Length)
			{
				this.StartContentLoading(this.mRetryPauses[this.mCurrentAttempt]);
				this.mCurrentAttempt++;
			}
			else
			{
				this.mContentLoader = null;

				D.LogError("Content loading fail: " + _requestLoader.ErrorMessage);
				this.InvokeErrorEvent();
			}
		}

		private void ProcessContentLoading(RequestLoader _content)
		{
			this.mContentLoader = null;

			// A null result, a loader of another type or a missing bundle each end with the error
			// event before any processing starts.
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

			var bundleLoader = _content as BundleLoader;
			if (bundleLoader.AssetBundle == null)
			{
				D.LogWarning("content is null");
				this.InvokeErrorEvent();
				return;
			}

			this.StopEvent(EvtLoadingSender.LoadingEvent._032_content_loading);
			this.StartEvent(EvtLoadingSender.LoadingEvent._033_content_processing);

			try
			{
				var contentName = this.GetCurrentContentName();
				// The config text asset has the same name as the content; Unload(false) releases
				// the bundle but keeps the loaded TextAsset usable for parsing.
				var config = bundleLoader.AssetBundle.Load(contentName, typeof(TextAsset)) as TextAsset;
				bundleLoader.AssetBundle.Unload(false);

				this.StopEvent(EvtLoadingSender.LoadingEvent._033_content_processing);
				this.InvokeInitDoneEvent(this.ParseContent(config));
			}
			catch (Exception e)
			{
				string certError;
				var headerText = ResourceHelper.GetWWWText(bundleLoader, out certError);
				// The certificate error text, when present, is logged instead of the response
				// header text.
				var serverText = certError ?? headerText;
				UserEventLog.LogEvent(UserEventType.custom_evt, null, "wrong content loading: " + e.Message, serverText ?? string.Empty);
				// The reload dialog only appears when the bundle itself is missing. Other
				// exceptions fire the error event.
				if (bundleLoader.AssetBundle == null)
				{
					Locator.DialogManager.ActionListener.ShowOkDialog("Connection error", "The application cannot download data. It's probably due to your network security settings. Please contact the system administrator.", "OK", _result => Locator.Updater.ReloadApp("Content loading error", true));
				}
				else
				{
					this.InvokeErrorEvent();
				}
			}
			finally
			{
				bundleLoader.Close();
			}
		}

		private List<OneRes> ParseContent(TextAsset _config)
		{
			D.Log("ParseContent");
			this.StartEvent(EvtLoadingSender.LoadingEvent._040_content_parse);
			// Seeded with the tick count, so the low-device choice below differs between runs.
			var random = new System.Random(Environment.TickCount);
			var resources = new List<OneRes>();

			var doc = new XmlDocument();
			// A null resolver stops the XML loader from fetching external entities or DTDs.
			doc.XmlResolver = null;

			var cfgAsset = _config;
			// For a missing config the method returns an empty list before _resInBundles is
			// rebuilt and without stopping the parse event.
			if (cfgAsset == null)
			{
				return new List<OneRes>();
			}

			var bytes = System.Text.Encoding.UTF8.GetBytes(cfgAsset.text);
			var stream = new MemoryStream(bytes);
			doc.Load(stream);

			_resInBundles = new Dictionary<string, List<AssetInfo>>();

			// Only the first Resources element is read; each of its child nodes describes one
			// bundle.
			var resNode = doc.GetElementsByTagName("Resources")[0];

			foreach (XmlNode bundleNode in resNode)
			{
				if (bundleNode == null || bundleNode.Attributes == null)
				{
					continue;
				}

				var bundle = new OneRes();

				var nameAttr = bundleNode.Attributes["path"];
				bundle.mName = nameAttr != null ? nameAttr.Value : bundleNode.Name;

				// Version 1 stays when the manifest has no entry for the name.
				bundle.mVersion = 1;
				if (HardwareManager.Instance.IsLowDevice)
				{
					// On low devices the "Low" variant is chosen when the manifest lists it, for
					// 80 of every 100 draws (Next(100) >= 20). Example: "Forest.unity3d" becomes
					// "ForestLow.unity3d". The last 8 characters are cut as the suffix whatever
					// they are.
					if (bundle.mName.Length > 8)
					{
						var postfix = ".unity3d";
						var fileName = bundle.mName.Substring(0, bundle.mName.Length - postfix.Length);
						var fname = fileName + "Low" + postfix;

						if (this.mAssetVersions.ContainsKey(fname))
						{
							var r = random.Next(100);
							if (r >= 20)
							{
								bundle.mName = fname;
							}
						}
					}
				}

				if (!this.mAssetVersions.ContainsKey(bundle.mName))
				{
					D.LogWarning("Try to get content without version : " + bundle.mName);
				}
				else
				{
					bundle.mVersion = this.mAssetVersions[bundle.mName].Key;
				}

				if (bundleNode.Attributes["LoadOnStart"] != null)
				{
					bundle.mLoadOnStart = Convert.ToBoolean(bundleNode.Attributes["LoadOnStart"].Value);
					// The shop icons bundle gets an extra completion action that requests
					// "shop_icons" from ResourceStorage with an empty callback.
					if (bundle.mName.Contains("ShopIcons.unity3d"))
					{
						D.Log("Force load shop atlas");
						bundle.mOnDone.Add(
							() =>
								{
									ResourceStorage.Instance.Get(
										"shop_icons",
										_g =>
										{
										});
								});
					}
				}

				if (bundleNode.Attributes["UnloadBundle"] != null)
				{
					bundle.mUnloadBundle = Convert.ToBoolean(bundleNode.Attributes["UnloadBundle"].Value);

					if (bundle.mUnloadBundle)
					{
						// Bundles with UnloadBundle=true are the ones IsUnCached reports.
						this.mUncachedBundles.Add(bundle.mName);
					}
				}

				if (bundle.mLoadOnStart)
				{
					// Start-loaded bundles are the ones IsUnloadable reports.
					this.mUnloadable.Add(bundle.mName);
				}

				// Asset lists are built only for the first node with a given bundle name, so later
				// duplicates keep the first list; child nodes for which ParseAssetInfoFromXml
				// returns null are skipped.
				if (!_resInBundles.ContainsKey(bundle.mName))
				{
					var assets = new List<AssetInfo>();
					foreach (XmlNode asset in bundleNode)
					{
						var info = Local.LocalResourceLoader.ParseAssetInfoFromXml(asset);
						if (info != null)
						{
							assets.Add(info);
						}
					}

					_resInBundles.Add(bundle.mName, assets);
				}

				// Only start-loaded bundles go to InvokeInitDoneEvent; the rest are known only
				// through _resInBundles and the version table.
				if (bundle.mLoadOnStart)
				{
					resources.Add(bundle);
				}
			}

			this.StopEvent(EvtLoadingSender.LoadingEvent._040_content_parse);
			this.StartEvent(EvtLoadingSender.LoadingEvent._050_load_bundles);

			return resources;
		}

		private void StartEvent(EvtLoadingSender.LoadingEvent _event)
		{
			// "000" marks the start of a stage, and the timer is keyed by the event's name.
			UserEventLog.LogEvent(UserEventType.loading_evt, null, _event.ToString(), "000", "0");
			TimeTracker.Instance.Start(_event.ToString());
		}

		private void StopEvent(EvtLoadingSender.LoadingEvent _event)
		{
			// "100" marks the end, with the elapsed time from the Start call that used the same
			// event name.
			UserEventLog.LogEvent(UserEventType.loading_evt, null, _event.ToString(), "100", TimeTracker.Instance.End(_event.ToString()).ToString());
		}

		private string GetCurrentContentName()
		{
			// Precedence is Web first, then HD (iOSHD and iOS_INT_HD), then Android (Android and
			// Android_INT), else the default content name.
			var isHDVersion = Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.iOSHD || Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.iOS_INT_HD;

			var isAndroid = Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.Android || Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.Android_INT;

			var isWeb = Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.Web;

			if (isWeb)
			{
				return ResourceManager.CONTENT_WEB_NAME;
			}

			return isHDVersion
				? ResourceManager.CONTENT_HD_NAME
				: isAndroid ? ResourceManager.CONTENT_ANDROID_NAME : ResourceManager.CONTENT_NAME;
		}

		/// <summary>
		/// Get version of bundle by its name.
		/// </summary>
		/// <returns>Return -1 if there is no such bundle.</returns>
		public override int GetBundleVersionByName(string _name)
		{
			if (this.mAssetVersions.ContainsKey(_name))
			{
				return this.mAssetVersions[_name].Key;
			}

			return -1;
		}

		/// <summary>
		/// Is bundle marked as uncached.
		/// </summary>
		public override bool IsUnCached(string _name)
		{
			return this.mUncachedBundles.Contains(_name);
		}

		/// <summary>
		/// Is bundle marked as unloadable.
		/// </summary>
		public override bool IsUnloadable(string _name)
		{
			return this.mUnloadable.Contains(_name);
		}

		/// <summary>
		/// Checks the asset exists.
		/// </summary>
		/// <returns><c>true</c>, if any bundle contains the asset, <c>false</c> otherwise.</returns>
		/// <param name="_assetName">Asset name.</param>
		public override bool AssetExists(string _assetName)
		{
			// Linear scan over every asset of every bundle.
			return this._resInBundles.Any(_pair => _pair.Value.Any(_info => _info.Name == _assetName));
		}

		/// <summary>
		/// Gets the resource names from bundle.
		/// </summary>
		/// <returns>The resource names from bundle.</returns>
		/// <param name="_name">Name of bundle.</param>
		public override IEnumerable<AssetInfo> GetResourcesNamesFromBundle(string _name)
		{
			if (this._resInBundles.ContainsKey(_name))
			{
				// Unknown bundles give a fresh empty list rather than null.
				return this._resInBundles[_name].AsReadOnly();
			}

			return new List<AssetInfo>();
		}

		/// <summary>
		/// Gets crc of bundle
		/// </summary>
		/// <param name="_bundleName">Bundle name.</param>
		public override string GetBundleCrc(string _bundleName)
		{
			if (!this.mAssetVersions.ContainsKey(_bundleName))
			{
				Debug.Log("no bundle name in AssetVersions for get crc : " + _bundleName);
				return string.Empty;
			}

			// "0" counts as no checksum, the same as in manifest parsing.
			return this.mAssetVersions[_bundleName].Data == "0" ? string.Empty : this.mAssetVersions[_bundleName].Data;
		}
	}
}
