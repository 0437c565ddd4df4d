/*
 * Sets up resources from the server. Init requests the JSON manifest, and only the JS.unity3d
 * version is kept from it. Whether or not that succeeds, InitContentLoader then downloads the
 * build's content bundle from BaseURL. ProcessContentLoading takes the content text asset out of
 * it, and ParseContent fills the shared _resInBundles and _assetVersions maps plus the two name
 * lists behind IsUnCached and IsUnloadable. Download or parse failures raise OnError or show a
 * reload dialog.
 */
namespace PriteRen.Loading.Remote
{
	using PriteRen.Loading;
	using PriteRen.Loading.Local;
	using System;
	using System.Collections.Generic;	
	using System.Xml;	
	using UnityEngine;

	public class ResourceManagerRemote : Loading.ResourceManager
	{
		/// <summary>
		/// Список бандлов, которые не должны кэшироваться. 
		/// </summary>
		private List<string> _uncachedBundles = new List<string>();
		
		/// <summary>
		/// Список бандлов, которые должны выгружаться после успешной загрузки. 
		/// </summary>
		private List<string> _unloadable = new List<string>();
		
		/// <summary>
		/// Ссылка на объект, содержащий информацию о последней полученной версии файла
		/// скриптов игры.
		/// </summary>
		private int _scriptVersion = -1;
		
		public ResourceManagerRemote(IServiceContainer container) : base(container)
		{
			
		}

		/// <summary>
		/// Получает версию указанного ресурса.
		/// </summary>
		/// <param name="resName">Имя ресурса.</param>
		public int GetResourceVersion(string resName)
		{
			return _assetVersions.ContainsKey(resName) ? _assetVersions[resName].Key : -1;
		}
		
		/// <summary>
		/// Инициализирует менеджер ресурсов. 
		/// При запуске считывает манифест, а затем content-файл.
		/// </summary>
		public override void Init()
		{									
			Network.WebRequestBridge.AWebRequest webRequest = this._container.Use<Network.WebRequestBridge.IRequestFactory>().CreateWebRequest(
				this._container.Use<IConfig>().ManifestURL, _container);
									
			DebugLogs.D.Log(DebugTags.Resources, "start loading manifest:" + _container.Use<IConfig>().ManifestURL);
			
			BundleLoader loader = new BundleLoader();
			loader.OnComplete += ProcessInitialLoading;
			loader.OnError += this.LoaderOnError;
			loader.Load(webRequest, "manifest");
		}

		private void LoaderOnError(RequestLoader requestLoader)
		{
			DebugLogs.D.Log(DebugTags.Resources, "manifest loading error. script version will be in the content file");				
			// A failed manifest still goes on to the content download; only the script version is
			// lost.
			this.InitContentLoader();
		}

		/// <summary>
		/// Обрабатывает загруженный манифест.
		/// </summary>
		/// <param name="manifest">Полученные данные.</param>
		private void ProcessInitialLoading(RequestLoader manifest)
		{
			DebugLogs.D.Log(DebugTags.Resources, "manifest loaded");
			bool error = false;
			string wwwText = string.Empty;			
			// Reading RawData can throw; Close runs in finally so the request is released either
			// way.
			try
			{
				wwwText = manifest.RawData;
			}
			catch (Exception ex)
			{
				DebugLogs.D.Log(DebugTags.Resources, "ManifestParse: " + ex.Message);
				error = true;
			}
			finally
			{
				manifest.Close();
			}
			
			if (!error)
			{
				ParseJsonManifrest(wwwText);
			}
			else
			{
				this.InitContentLoader();
			}
		}
		
		/// <summary>
		/// Парсит манифест.
		/// </summary>
		/// <param name="manifestText">Текст манифеста.</param>
		private void ParseJsonManifrest(string manifestText)
		{
			// An empty manifest carries no script version, so the content is requested directly.
			if (string.IsNullOrEmpty(manifestText))
			{
				this.InitContentLoader();
				return;
			}
			
			Dictionary<string, object> jObject = null;
			
			try
			{
				jObject = Utils.JsonUtils.Deserialize(manifestText) as Dictionary<string, object>;				
			}
			catch (Exception)
			{
				DebugLogs.D.Log(DebugTags.Resources, "Manifest parse error!");				
			}

			
			
			if (jObject != null)
			{
				// Entries are objects with a "ver" field or bare numbers, both read as Int64 by
				// the JSON reader. For {"x/JS.unity3d":7} the script version becomes 7. The loop
				// stops at the first key containing JS.unity3d, so an entry there without a
				// version sets -1.
				foreach (var token in jObject)
				{
					int version = -1;
					
					var versionObject = token.Value as Dictionary<string, object>;
					if (versionObject != null)
					{
						if (versionObject.ContainsKey("ver"))
						{
							version = (int)(long)versionObject["ver"];							
						}
						
					}
					else if (token.Value is Int64)
					{
						version = (int)(long)token.Value;
					}

					if (token.Key.Contains("JS.unity3d"))
					{
						_scriptVersion = version;
						break;
					}
				}
			}
			
			this.InitContentLoader();
		}
		
		/// <summary>
		/// Загружает content-файл.
		/// </summary>
		private void InitContentLoader()
		{
			var resourceName = this.GetCurrentContentName();
			// Example: an Android build requests BaseURL + "contentAndroid.unity3d". The loader is
			// tagged "content" whatever the build.
			Network.WebRequestBridge.AWebRequest webRequest = this._container.Use<Network.WebRequestBridge.IRequestFactory>().CreateBundleRequest(
				_container.Use<IConfig>().BaseURL + resourceName + ".unity3d", _container.Use<IConfig>().BundleRequestTimeout, _container);

			BundleLoader loader = new BundleLoader();
			loader.OnComplete += ProcessContentLoading;
			// A content download error raises the error event.
			loader.OnError += _loader => this.InvokeErrorEvent();
			loader.Load(webRequest, CONTENT_NAME);
			    
			DebugLogs.D.Log(DebugTags.Resources, "Start loading content bundle : " + resourceName);
		}
		
		/// <summary>
		/// Обрабатывает загруженный content-файл.
		/// </summary>
		/// <param name="content">Полученные данные.</param>
		private void ProcessContentLoading(RequestLoader content)
		{
			// Each of the three checks reports failure through OnError and returns before the
			// bundle is touched.
			if (content == null)
			{
				DebugLogs.D.LogWarning(DebugTags.Resources, "content is null");
				this.InvokeErrorEvent();
				return;
			}
			
			if (!(content is BundleLoader))
			{
				DebugLogs.D.LogWarning(DebugTags.Resources, "wrong parameter type: " + content.GetType());
				this.InvokeErrorEvent();
				return;
			}

			BundleLoader loader = content as BundleLoader;
			if (loader.AssetBundle == null)
			{
				DebugLogs.D.LogWarning(DebugTags.Resources, "content is null");
				this.InvokeErrorEvent();
				return;				
			}

			try
			{
				var resourceName = this.GetCurrentContentName();
				var content1 = loader.AssetBundle.Load(resourceName, typeof(TextAsset)) as TextAsset;
				// Unload(false) frees the bundle but keeps the already loaded text asset usable
				// for parsing.
				loader.AssetBundle.Unload(false);
			
				// ParseContent throws when the asset is missing from the bundle; the catch below
				// logs it and reports the failure.
				this.InvokeInitDoneEvent(ParseContent(content1));
				
			}
			catch (Exception ex)
			{
				string rawString;
				var wwwText = ResourceHelper.GetWWWText(loader, out rawString);
				
				// The raw response text is preferred for the event details, with the WWW text as
				// fallback.
				var details = rawString ?? wwwText;
				
				UserEventLog.LogEvent(UserEventType.custom_evt, null, "wrong content loading: " + ex.Message, details ?? string.Empty);
				// The dialog that reloads the app is shown only when no bundle arrived; parse
				// errors raise the error event.
				if (loader.AssetBundle == null)
				{
					Locator.DialogManager.ActionListener.ShowOkDialog("Connection error", "The application cannot download data. It's probably due to your network security settings. Please contact the system administrator.", "OK", 
						_result => Locator.Updater.ReloadApp(ReloadResaon.ContentLoadError));
				}
				else
				{
					this.InvokeErrorEvent();
				}
			}
			finally
			{
				// Close runs on success and on every failure inside the try.
				loader.Close();
			}
		}
		
		/// <summary>
		/// Парсит content.xml
		/// </summary>
		/// <param name="config">Текстовое описание всех ресурсов.</param>
		/// <returns>Список ресурсов, которые нужно загружать при старте игры.</returns>
		private List<OneRes> ParseContent(TextAsset config)
		{
			if (config == null)
			{
				throw new ArgumentNullException("config");
			}
			DebugLogs.D.Log(DebugTags.Resources, "ParseContent");
			// Seeded by the clock, so the low-variant picks differ from run to run.
			var rnd = new System.Random(Environment.TickCount);
			List<OneRes> loadOnStart = new List<OneRes>();
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			var content = config; 
			var bytes = System.Text.Encoding.UTF8.GetBytes(content.text);
			var stream = new System.IO.MemoryStream(bytes);
			doc.Load(stream);
			_resInBundles = new Dictionary<string, List<AssetInfo>>();
			XmlNode _resGroup = doc.GetElementsByTagName("Resources")[0];
			foreach (XmlNode node in _resGroup)
			{
				if (node == null || node.Attributes == null) continue;
				OneRes child = new OneRes();
				
				var nameAttr = node.Attributes["path"];
				child.Name = nameAttr != null ? nameAttr.Value : node.Name;
				child.Version = 1;
				
				var version = 1;
				
				// On low-end devices, a bundle with a registered "<stem>Low.unity3d" version is
				// swapped for it 80% of the time: Next(100) gives 0 to 99, and 20 to 99 pass.
				// Example: "Hero.unity3d" becomes "HeroLow.unity3d". The lookup sees only versions
				// added before this node, so the low bundle must come earlier in the file or from
				// a prior parse.
				if (HardwareManager.Instance.IsLowDevice && child.Name.Length > ".unity3d".Length)
				{
					var iname = child.Name.Substring(0, child.Name.Length - ".unity3d".Length);
					var oldNewName = iname + "Low.unity3d";
					if (_assetVersions.ContainsKey(oldNewName))
					{
						var next = rnd.Next(100);
						if (next >= 20)
						{
							child.Name = oldNewName;
						}
					}
				}

				if (node.Attributes["version"] != null)
				{
					//сервер может возвращать версию 0, когда бандла не существует на сервере. 
					int ver = Convert.ToInt32(node.Attributes["version"].Value);
					child.Version = ver;
					version = ver;
					// ReloadBundles or a negative version marks an existing entry -1 and keeps its
					// Data, or else adds a new entry with the XML version. Example: with
					// ReloadBundles, an entry (5, "abc") and version 6 becomes (-1, "abc"), and
					// the final update below leaves it so.
					if (_container.Use<IConfig>().ReloadBundles || version < 0)
					{
						if (_assetVersions.ContainsKey(child.Name))
						{
							_assetVersions[child.Name] = new Pair<int, string>(-1, _assetVersions[child.Name].Data);
						}
						else
						{
							_assetVersions.Add(child.Name, new Pair<int, string>(child.Version, string.Empty));
						}
					}
				}				

				// Only the stored version changes; child.Version keeps the XML value.
				if (child.Name.Contains("JS.unity3d"))
				{
					version = _scriptVersion;
				}

				if (node.Attributes["LoadOnStart"] != null)
				{
					child.LoadOnStart = Convert.ToBoolean(node.Attributes["LoadOnStart"].Value);
					// The shop atlas bundle gets a callback that requests "shop_icons" once the
					// bundle is done.
					if (child.Name.Contains("ShopIcons.unity3d"))
					{
						DebugLogs.D.Log(DebugTags.Resources, "Force load shop atlas");
						child.OnDone.Add(delegate { ResourceStorage.Instance.Get("shop_icons", _g => {}); });						
					}
				}
				
				if (node.Attributes["UnloadBundle"] != null)
				{
					child.UnloadBundle = Convert.ToBoolean(node.Attributes["UnloadBundle"].Value);
					if (child.UnloadBundle) 
					{
						_uncachedBundles.Add(child.Name);
					}
				}

				// Every LoadOnStart bundle counts as unloadable and is also returned below for
				// loading at start.
				if (child.LoadOnStart)
				{
					_unloadable.Add(child.Name);
				}

				// A repeated bundle name keeps the asset list of its first occurrence; the map is
				// rebuilt on each parse.
				if (!_resInBundles.ContainsKey(child.Name))
				{
					var resourceNames = new List<AssetInfo>();
					foreach (XmlNode assetNode in node)
					{
						AssetInfo assetInfo = Local.LocalResourceLoader.ParseAssetInfoFromXml(assetNode);
						if (assetInfo != null)
						{
							resourceNames.Add(assetInfo);
						}
					}

					_resInBundles.Add(child.Name, resourceNames);
				}

				if (child.LoadOnStart)
				{
					loadOnStart.Add(child);
				}

				if (!_assetVersions.ContainsKey(child.Name))
				{
					_assetVersions.Add(child.Name, new Pair<int, string>(version, string.Empty));
				}
				else if (child.Version > 0 && !(_container.Use<IConfig>().ReloadBundles && node.Attributes["version"] != null))
				{
					_assetVersions [child.Name] = new Pair<int, string> (version, _assetVersions [child.Name].Data);
				}
			}

			return loadOnStart;
		}

		private string GetCurrentContentName()
		{			
			// Web takes precedence, then iOSHD or iOS_INT_HD use contentHD, Android builds use
			// contentAndroid, and all others use content.
			bool iPhone4 = _container.Use<IConfig>().BuildTypeId == Garsatia.Core.Config.BuildType.iOSHD || _container.Use<IConfig>().BuildTypeId == Garsatia.Core.Config.BuildType.iOS_INT_HD;
			var Android = _container.Use<IConfig>().BuildTypeId == Garsatia.Core.Config.BuildType.Android || _container.Use<IConfig>().BuildTypeId == Garsatia.Core.Config.BuildType.Android_INT;
			var webMode = _container.Use<IConfig>().BuildTypeId == Garsatia.Core.Config.BuildType.Web;
			return webMode ? CONTENT_WEB_NAME : (iPhone4 ? CONTENT_HD_NAME : (Android ? CONTENT_ANDROID_NAME : CONTENT_NAME));					
		}

		/// <summary>
		/// Проверяет, можно ли кэшировать указанный объект.
		/// </summary>
		/// <param name="name">Имя объекта.</param>
		public override bool IsUnCached(string name)
		{
			// Names must match the bundle name exactly as parsed, including any Low substitution.
			return _uncachedBundles.Contains(name);
		}

		/// <summary>
		/// Проверяет, можно ли выгружать указанный объект.
		/// </summary>
		/// <param name="name">Имя объекта.</param>
		public override bool IsUnloadable(string name)
		{
			return _unloadable.Contains(name);
		}

		public override void UnInit()
		{
		}
	}
}
