/*
 * Sets up resources from content files shipped in the project. Init requests the JSON manifest,
 * and only the JS.unity3d version is kept from it. The success path and the error paths both end
 * in ParseContent, which reads the build's content XML from Assets/Bundles. ParseContent fills the
 * shared _resInBundles and _assetVersions maps and passes the LoadOnStart bundles to OnInitDone.
 */
namespace PriteRen.Loading.Local
{
	using PriteRen.Loading;
	using PriteRen.Loading.Remote;
	using System;
	using System.Collections.Generic;	
	using System.Xml;	
	using UnityEngine;

	public class ResourceManagerLocal : Loading.ResourceManager
	{		
		/// <summary>
		/// Ссылка на объект, содержащий информацию о последней полученной версии файла
		/// скриптов игры.
		/// </summary>
		private int _scriptVersion = -1;
		
		public ResourceManagerLocal(IServiceContainer container) : base (container)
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
			Network.WebRequestBridge.AWebRequest webRequest = _container.Use<Network.WebRequestBridge.IRequestFactory>().CreateWebRequest(
				_container.Use<IConfig>().ManifestURL, _container);

			DebugLogs.D.Log(DebugTags.Resources, "start loading manifest:" + _container.Use<IConfig>().ManifestURL);

			BundleLoader loader = new BundleLoader();
			// Both handlers finish by parsing the local content file and raising the init-done
			// event.
			loader.OnComplete += ProcessInitialLoading;
			loader.OnError += this.LoaderOnError;
			loader.Load(webRequest, "manifest");
		}

		private void LoaderOnError(RequestLoader requestLoader)
		{
			DebugLogs.D.Log(DebugTags.Resources, "manifest loading error. script version will be in the content file");
			this.InvokeInitDoneEvent(ParseContent());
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
			// Reading RawData can throw; Close runs in finally so the request is released on
			// either path.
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
				this.InvokeInitDoneEvent(ParseContent());
			}
		}

		/// <summary>
		/// Парсит манифест.
		/// </summary>
		/// <param name="manifestText">Текст манифеста.</param>
		private void ParseJsonManifrest(string manifestText)
		{
			// An empty manifest skips manifest parsing and goes straight to the local content.
			if (string.IsNullOrEmpty(manifestText))
			{
				this.InvokeInitDoneEvent(ParseContent());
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
				// Entries are either objects with a "ver" field or bare numbers, which the JSON
				// reader yields as Int64, hence the cast through long. For
				// {"JS.unity3d":{"ver":12}} the script version becomes 12. The loop stops at the
				// first key containing JS.unity3d, and an entry there without a version sets -1.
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

			this.InvokeInitDoneEvent(ParseContent());
		}

		/// <summary>
		/// Парсит content.xml
		/// </summary>
		/// <returns>Список ресурсов, которые нужно загружать при старте игры.</returns>
		private List<OneRes> ParseContent()
		{
			DebugLogs.D.Log(DebugTags.Resources, "ParseContent");
			List<OneRes> loadOnStart = new List<OneRes>();
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			// Android and Android_INT read contentAndroid.xml, Web reads contentWeb.xml, and every
			// other build reads content.xml, all under Assets/Bundles.
			var HDMode = _container.Use<IConfig>().BuildTypeId == Garsatia.Core.Config.BuildType.Android || _container.Use<IConfig>().BuildTypeId == Garsatia.Core.Config.BuildType.Android_INT;
			var webMode = _container.Use<IConfig>().BuildTypeId == Garsatia.Core.Config.BuildType.Web;
			if (_container.Use<IConfig>().BuildTypeId == Garsatia.Core.Config.BuildType.Develop)
			{
			}
			string resourceToLoad = "Assets/Bundles/" + (HDMode ? CONTENT_ANDROID_NAME : webMode ? CONTENT_WEB_NAME : CONTENT_NAME) + ".xml";
			DebugLogs.D.Log(DebugTags.Resources, "content to load: " + resourceToLoad);
			var content = Resources.LoadAssetAtPath(resourceToLoad, typeof(TextAsset)) as TextAsset;
			// A missing file returns an empty list and leaves _resInBundles from any earlier parse
			// in place.
			if (content == null)
			{
				return new List<OneRes>();
			}
			var bytes = System.Text.Encoding.UTF8.GetBytes(content.text);
			var stream = new System.IO.MemoryStream(bytes);
			doc.Load(stream);
			_resInBundles = new Dictionary<string, List<AssetInfo>>();
			// Only the children of the first Resources element are read, and each child describes
			// one bundle.
			XmlNode _resGroup = doc.GetElementsByTagName("Resources")[0];
			foreach (XmlNode node in _resGroup)
			{
				if (node == null || node.Attributes == null) continue;
				OneRes child = new OneRes();

				var nameAttr = node.Attributes["path"];
				// The path attribute names the bundle; without it the element name is used.
				child.Name = nameAttr != null ? nameAttr.Value : node.Name;
				child.Version = 1;
				
				int version = 1;

				if (node.Attributes["version"] != null)
				{
					// Convert.ToInt32 throws on a non-numeric version, which stops the parse.
					int ver = Convert.ToInt32(node.Attributes["version"].Value);
					child.Version = ver;
					version = ver;
				}

				// child.Version keeps the XML value, but the version stored for the script bundle
				// is the manifest's.
				if (child.Name.Contains("JS.unity3d"))
				{
					version = _scriptVersion;
				}

				if (node.Attributes["LoadOnStart"] != null)
				{
					child.LoadOnStart = Convert.ToBoolean(node.Attributes["LoadOnStart"].Value);
					// The shop atlas bundle gets an extra completion callback that requests
					// "shop_icons" from storage. This happens only when its LoadOnStart attribute
					// is present.
					if (child.Name.Contains("ShopIcons.unity3d"))
					{						
						DebugLogs.D.Log(DebugTags.Resources, "Force load shop atlas");
						child.OnDone.Add(delegate {ResourceStorage.Instance.Get("shop_icons", _g => {});});						
					}
				}

				// A repeated bundle name keeps the asset list of its first occurrence.
				if (!_resInBundles.ContainsKey(child.Name))
				{
					var resourceNames = new List<AssetInfo>();
					foreach (XmlNode assetNode in node)
					{
						AssetInfo assetInfo = LocalResourceLoader.ParseAssetInfoFromXml(assetNode);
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

				// Example: a new <Menu.unity3d version="3" LoadOnStart="true"> stores (3, ""). An
				// existing entry keeps its Data string and takes the new version only when the XML
				// version is above zero.
				if (!_assetVersions.ContainsKey(child.Name))
				{
					_assetVersions.Add(child.Name, new Pair<int, string>(version, string.Empty));
				}
				else if (child.Version > 0)
				{
					//в случае локального запуска всегда перезаписываем версию информацией из локального контента, т.к. другой нет. 
					_assetVersions[child.Name] = new Pair<int, string>(version, _assetVersions[child.Name].Data);
				}
			}

			return loadOnStart;
		}

		/// <summary>
		/// Проверяет, можно ли кэшировать указанный объект.
		/// </summary>
		/// <param name="name">Имя объекта.</param>
		public override bool IsUnCached(string name)
		{
			return false;
		}

		public override bool IsUnloadable(string name)
		{
			return false;
		}

		public override void UnInit()
		{
		}
	}
}
