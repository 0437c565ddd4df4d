/*
 * Turns per-bundle XML content lists into AssetInfo records and loads those assets from Unity's
 * Resources folders. LoadLocal resolves a bundle name to a folder under Assets/Bundles and reads
 * its content.xml. It files each "resource" element under the bundle name in the caller's
 * dictionary and, for LoadOnStart bundles, puts each asset into ResourceStorage at once.
 * LoadNowLocal later searches that dictionary to load one asset on demand, and the resource
 * managers reuse ParseAssetInfoFromXml for their own content files.
 */
namespace PriteRen.Loading.Local
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using PriteRen.Loading;
	using UnityEngine;
	using System.Xml;
	
	public class LocalResourceLoader
	{
		private const string _platformPrefix = "android";
		
		public static string PlatformPrefix { get { return _platformPrefix; } }

		/// <summary>
		/// Maps a bundle name to its project folder and drops the extension: "ui/Menu.unity3d"
		/// gives "Assets/Bundles/ui/Menu". A null or empty name gives the bare root with a trailing
		/// slash.
		/// </summary>
		private string GetLocalResourceFolder(string bundlePath)
		{
			if (string.IsNullOrEmpty(bundlePath))
			{
				return "Assets/Bundles/";
			}

			string directory = Path.GetDirectoryName(bundlePath);
			directory = string.IsNullOrEmpty(directory) ? string.Empty : directory + '/';

			return "Assets/Bundles/" + directory + Path.GetFileNameWithoutExtension(bundlePath);
		}

		private List<AssetInfo> GetBundleElements(TextAsset content)
		{
			if (content == null)
			{
				return new List<AssetInfo>();
			}
			
			var doc = new XmlDocument();
			// With no resolver, DTDs or external entities named in the content file are not
			// fetched.
			doc.XmlResolver = null;
			var bytes = System.Text.Encoding.UTF8.GetBytes(content.text);
			var stream = new MemoryStream(bytes);
			doc.Load(stream);			
			var nodes = doc.GetElementsByTagName("resource");
			List<AssetInfo> result = new List<AssetInfo>();
			// Elements with no non-empty name attribute are skipped.
			foreach (XmlNode node in nodes)
			{
				var assetInfo = ParseAssetInfoFromXml(node);
				if (assetInfo != null)
				{
					result.Add(assetInfo);
				}
			}
			
			return result;			
		}

		internal static AssetInfo ParseAssetInfoFromXml(XmlNode node)
		{
			// Attributes is null for non-element nodes such as text or comments, so those yield
			// null.
			if (node.Attributes != null)
			{
				string assetName = ExtractAttribute(node, "name");
				if (!string.IsNullOrEmpty(assetName))
				{
					// A missing or empty dir attribute gives a null directory for the Bundle.
					string directory = ExtractAttribute(node, "dir");
					return new AssetInfo(assetName, new PriteRen.Bundling.Bundle(directory));
				}
			}

			return null;
		}

		private static string ExtractAttribute(XmlNode node, string attrName)
		{
			if (node != null)
			{
				XmlAttribute attribute = node.Attributes[attrName];
				if (attribute != null && !string.IsNullOrEmpty(attribute.Value))
				{
					return attribute.Value;
				}
			}

			return null;
		}

		public void LoadLocal(OneRes toLoad, Dictionary<string, List<AssetInfo>> resInBoundles)
		{
			var resFolder = GetLocalResourceFolder(toLoad.Name);
			DebugLogs.D.Log(DebugTags.Resources, "Loading local " + toLoad.Name + "  path: " + resFolder);
			var content = Resources.LoadAssetAtPath(resFolder + "/content.xml", typeof(TextAsset)) as TextAsset;
			// The entry is created first, so the bundle stays registered even when content.xml is
			// missing and nothing is added. Repeated calls append the same elements again.
			if (!resInBoundles.ContainsKey(toLoad.Name))
			{
				resInBoundles.Add(toLoad.Name, new List<AssetInfo>());
			}
			
			foreach (var bundleElement in GetBundleElements(content))
			{				
				resInBoundles[toLoad.Name].Add(bundleElement);
				// Only LoadOnStart bundles load their assets here. An asset that Resources.Load
				// cannot find comes back null and is left out of ResourceStorage.
				if (toLoad.LoadOnStart)
				{
					var asset = LoadLocalAsset(toLoad.Name, bundleElement);
					if (asset != null)
					{
						ResourceStorage.Instance.AddResources(bundleElement.Name, asset);
					}
				}
			}
		}
		
		public bool LoadNowLocal(string name, Dictionary<string, List<AssetInfo>> resInBoundles)
		{
			// Each bundle is checked for its first asset with this name. If loading fails, a
			// warning is logged and the search moves on to the next bundle, so true means one load
			// succeeded.
			foreach (var res in resInBoundles)
			{
				AssetInfo asInfo = null;
				foreach (var ass in res.Value)
				{
					if (ass.Name == name)
					{
						asInfo = ass;
						break;
					}
				}

				if (asInfo != null)
				{
					var asset = LoadLocalAsset(res.Key, asInfo);
					if (asset != null)
					{
						ResourceStorage.Instance.AddResources(name, asset);
						return true;
					}
					
					DebugLogs.D.LogWarning(DebugTags.Resources, "No resource with name: " + name);
				}
			}
			
			return false;
		}

		public UnityEngine.Object LoadLocalAsset(string bundle, AssetInfo asset)
		{
			// The bundle's folder under Resources/ (Assets/Bundles/<bundle> without "Assets/").
			return Resources.Load(GetLocalResourceFolder(bundle).Substring("Assets/".Length) + asset.Bundle.Dir + "/" + asset.Name);
		}

		/// <summary>
		/// Returns "path/file" for the first file named "name.*" in the folder that is not a .meta
		/// file, in the order GetFiles lists them. Returns null when there is none.
		/// </summary>
		private string FindFileExtension(string path, string name)
		{
			DirectoryInfo fldr = new DirectoryInfo(path);
			FileInfo[] files = fldr.GetFiles(string.Format("{0}.*", name), SearchOption.TopDirectoryOnly);
			for (int i = 0; i < files.Length; i++)
			{
				if (files[i].Name.EndsWith(".meta"))
				{
					continue;
				}

				return string.Format("{0}/{1}", path, files[i].Name);
			}

			return null;
		}
	}
}
