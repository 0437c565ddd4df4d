/*
 * Holds the state both resource managers share. _resInBundles maps each bundle to its asset list,
 * and _assetVersions maps each bundle to a version plus a Data string served as its CRC.
 * Subclasses fill these during Init and report through OnInitDone or OnError, after which the
 * lookups here answer by asset or bundle name. Versions of bundles built into the app come
 * separately from a JSON file in Resources.
 */
namespace PriteRen.Loading
{
	using System;
	using System.Collections.Generic;	
	using System.Linq;
	using UnityEngine;

	public abstract class ResourceManager
	{
		protected const string CONTENT_NAME = "content";
		protected const string CONTENT_HD_NAME = "contentHD";
		protected const string CONTENT_ANDROID_NAME = "contentAndroid";
		protected const string CONTENT_WEB_NAME = "contentWeb";

		public event Action<List<OneRes>> OnInitDone;
		public event Action OnError;

		protected readonly IServiceContainer _container;
		protected InnerResourceConfig _internalConfig;
		
		protected Dictionary<string, List<AssetInfo>> _resInBundles = new Dictionary<string, List<AssetInfo>>();

		protected Dictionary<string, Pair<int, string>> _assetVersions = new Dictionary<string, Pair<int, string>>();

		protected ResourceManager()
		{
		}

		protected ResourceManager(IServiceContainer container)
		{
			_container = container;	
		}

		protected void InvokeInitDoneEvent(List<OneRes> resources)
		{
			if (OnInitDone != null)
			{
				OnInitDone(resources);
			}

			// Subscribers are dropped after the call, so each subscriber hears the event at most
			// once; later callers must subscribe again.
			OnInitDone = null; // remove all subscribers
		}

		protected void InvokeErrorEvent()
		{
			if (OnError != null)
			{
				OnError();
			}

			OnError = null; // remove all subscribers
		}

		/// <summary>
		/// Получает список имен ресурсов для указанного бандла.
		/// </summary>
		/// <param name="name">Имя бандла.</param>
		public virtual IEnumerable<AssetInfo> GetResourcesNamesFromBundle(string name)
		{
			// Returns a read-only view of the live list; unknown bundles give a new empty list.
			return _resInBundles.ContainsKey(name) ? _resInBundles[name].AsReadOnly() : new List<AssetInfo>();
		}
		
		public virtual int GetBundleVersionByName(string name)
		{
			// Unknown bundles give 0, not the -1 the managers' GetResourceVersion returns.
			return _assetVersions.ContainsKey(name) ? _assetVersions[name].Key : 0;
		}
			
		public virtual string GetBundleCrc(string bundleName)
		{
			if (!_assetVersions.ContainsKey(bundleName))
			{
				return string.Empty;
			}
			
			// A Data value of "0" counts as no CRC, the same as an unknown bundle.
			if (_assetVersions[bundleName].Data == "0")
			{
				return string.Empty;
			}
			return _assetVersions[bundleName].Data;
		}

		public abstract void Init();
		public abstract void UnInit();
		public abstract bool IsUnCached(string name);
		public abstract bool IsUnloadable(string name);

		public virtual bool AssetExists(string assetName)
		{
			// Scans every asset of every bundle.
			return _resInBundles.Any((_pair) => _pair.Value.Any((_info) => _info.Name == assetName));
		}

		public bool IsBundleExist(string bundleName)
		{
			return _assetVersions.ContainsKey(bundleName);
		}

		protected void TryLoadInternalResourceManifest()
		{			
			string resPath = "Bundles/Resources";			
			TextAsset txt = Resources.Load<TextAsset>(resPath);
			if (txt != null)
			{
				string manifestText = txt.text;
				if (!string.IsNullOrEmpty(manifestText))
				{
					// On a parse failure _internalConfig keeps its previous value.
					try
					{
						_internalConfig = Utils.JsonUtils.Deserialize<InnerResourceConfig>(manifestText);
					}
					catch (Exception)
					{
						DebugLogs.D.Log(DebugTags.Resources, "Inner manifest load error!");
					}
				}
			}
			else
			{
				DebugLogs.D.Log(DebugTags.Resources, "Не удалось найти файл манифест по вшитым ресурсам");
			}
		}
		
		public int? GetInternalBundleVersion(string bundleName)
		{
			// Example: "ui/Menu.unity3d" looks up "ui/Menu". Null means no config was loaded or
			// the bundle is not in it.
			bundleName = bundleName.Replace(".unity3d", string.Empty);

			if (_internalConfig != null && _internalConfig.Bundles.ContainsKey(bundleName))
			{
				return _internalConfig.Bundles[bundleName];
			}
			else
			{
				return null;
			}
		}
		
		public virtual string GetBundleName(string prefabName)
		{
			// The first bundle in dictionary order that lists the asset wins.
			foreach (var bundlePair in _resInBundles)
			{
				foreach (var assetInfo in bundlePair.Value)
				{
					if (assetInfo.Name == prefabName)
					{
						return bundlePair.Key;
					}
				}
			}
			
			DebugLogs.D.LogWarning(DebugTags.Common, "Asset not found in bundles: " + prefabName);
			return null;
		}
		
		public virtual IEnumerable<AssetInfo> GetNeighbourAssets(string assetName)
		{
			// The result includes the asset itself.
			var bundleName = GetBundleName(assetName);
			if (string.IsNullOrEmpty(bundleName) || !_resInBundles.ContainsKey(bundleName))
			{
				return new List<AssetInfo>();
			}
			else
			{
				return _resInBundles[bundleName].AsReadOnly();
			}
		}
	}
	
	/// <summary>
	/// Shape of the built-in manifest; Bundles is looked up by bundle names with ".unity3d"
	/// removed.
	/// </summary>
	public class InnerResourceConfig
	{
		public string ClientVersion { get; set; }
		
		public string BuildType { get; set; }
		
		public string UnityVersion { get; set; }

		public Dictionary<string, int> Bundles { get; set; }		
	} 
}
