/*
 * Loads bundle contents from the local project instead of from downloaded bundles. Each bundle's
 * content.xml lists resource elements, and LoadLocal records them as AssetInfo entries in the
 * caller's per-bundle dictionary. Unless loading is on demand, it also loads each one into
 * ResourceStorage right away. LoadNowLocal later uses the same dictionary to load one asset by
 * name, and both paths build the Resources path through GetLocalResourceFolder and LoadLocalAsset.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class LocalResourceLoader
{
    const string mPlatformPrefix = "android";

    public static string PlatformPrefix
    {
        get { return mPlatformPrefix; }
    }

    /// <summary>
    /// Maps a bundle name to its project folder by dropping the extension: "ui/main.unity3d" gives
    /// "Assets/Bundles/ui/main", "main.unity3d" gives "Assets/Bundles/main", and an empty name
    /// gives "Assets/Bundles/" with a trailing slash.
    /// </summary>
    private string GetLocalResourceFolder(string _bundlePath)
    {
        if (string.IsNullOrEmpty(_bundlePath))
            return "Assets/Bundles/";

        string bundleFolder = Path.GetDirectoryName(_bundlePath);
        bundleFolder = string.IsNullOrEmpty(bundleFolder) ? string.Empty : bundleFolder + "/";

        return "Assets/Bundles/" + bundleFolder + Path.GetFileNameWithoutExtension(_bundlePath);
    }

    /// <summary>
    /// A missing content.xml yields an empty list, so the bundle is still registered but has no
    /// assets; the text is turned back into UTF-8 bytes for XmlDocument.Load.
    /// </summary>
    private List<AssetInfo> GetBundleElements(TextAsset _content)
    {
        if (_content == null)
            return new List<AssetInfo>();

        XmlDocument document = new XmlDocument();
        byte[] bytes = Encoding.UTF8.GetBytes(_content.text);
        MemoryStream stream = new MemoryStream(bytes);
        document.Load(stream);

        XmlNodeList nodes = document.GetElementsByTagName("resource");

        List<AssetInfo> infos = new List<AssetInfo>();
        foreach (XmlNode node in nodes)
        {
            AssetInfo info = ParseAssetInfoFromXml(node);
            if (info != null)
                infos.Add(info);
        }
        return infos;
    }

    /// <summary>
    /// A resource element without a non-empty name attribute is skipped by returning null; dir is
    /// optional, and a missing one becomes an empty LocalDir.
    /// </summary>
    internal AssetInfo ParseAssetInfoFromXml(XmlNode node)
    {
        if (node.Attributes != null)
        {
            string name = ExtractAttribute(node, "name");
            if (!string.IsNullOrEmpty(name))
            {
                string dir = ExtractAttribute(node, "dir");
                return new AssetInfo(name, dir);
            }
        }
        return null;
    }

    private string ExtractAttribute(XmlNode node, string attrName)
    {
        if (node != null)
        {
            XmlAttribute attr = node.Attributes[attrName];
            if (attr != null && !string.IsNullOrEmpty( attr.Value))
                return attr.Value;
        }
        return null;
    }

    public void LoadLocal(ResourceLoader.OneRes _toLoad, Dictionary<string, List<AssetInfo>> _resInBoundles)
    {
        string resFolder = GetLocalResourceFolder(_toLoad.mName);

        Debug.Log("Loading local " + _toLoad.mName + "  path: " + resFolder);

        TextAsset content = Resources.LoadAssetAtPath(resFolder + "/content.xml", typeof(TextAsset)) as TextAsset;

        // The bundle key is added before parsing, so LoadNowLocal can search it even when its list
        // stays empty.
        if (!_resInBoundles.ContainsKey(_toLoad.mName))
            _resInBoundles.Add(_toLoad.mName, new List<AssetInfo>());

        if (!Config.Instance.LoadOnDemand || _toLoad.mLoadOnStart)
            Debug.Log("loading... : " + resFolder + "/content");

        foreach (AssetInfo assetInfo in GetBundleElements(content))
        {
            _resInBoundles[_toLoad.mName].Add(assetInfo);

            // Assets load now only when loading is not on demand or the bundle is flagged to load
            // on start; otherwise they are only listed for LoadNowLocal.
            if (!Config.Instance.LoadOnDemand || _toLoad.mLoadOnStart)
            {
                UnityEngine.Object asset = LoadLocalAsset(_toLoad.mName, assetInfo);
                if (asset != null)
                    ResourceStorage.Instance.AddResources(assetInfo.Name, asset);
            }
        }
    }

    public bool LoadNowLocal(string _name, Dictionary<string, List<AssetInfo>> _resInBoundles)
    {
        // Takes the first asset with that name in each bundle. If loading it returns null, a
        // warning is logged and the search moves on to the next bundle; false means no bundle
        // yielded the asset.
        foreach (KeyValuePair<string, List<AssetInfo>> pair in _resInBoundles)
        {
            AssetInfo assetInfo = null;
            foreach (AssetInfo info in pair.Value)
            {
                if (info.Name == _name)
                {
                    assetInfo = info;
                    break;
                }
            }

            if (assetInfo != null)
            {
                UnityEngine.Object asset = LoadLocalAsset(pair.Key, assetInfo);
                if (asset != null)
                {
                    ResourceStorage.Instance.AddResources(_name, asset);
                    return true;
                }
                Debug.LogWarning("No resource with name: " + _name);
            }
        }
        return false;
    }

    /// <summary>
    /// Example: bundle "ui/main.unity3d" and an asset named "star" with dir "icons" load the
    /// Resources path "Bundles/ui/main/icons/star".
    /// </summary>
    public UnityEngine.Object LoadLocalAsset(string _bundle, AssetInfo _asset)
    {
        // The bundle's folder under Resources/ (Assets/Bundles/<bundle> without "Assets/").
        return Resources.Load(GetLocalResourceFolder(_bundle).Substring("Assets/".Length) + _asset.LocalDir + "/" + _asset.Name);
    }

    /// <summary>
    /// Returns "path/filename" for the first file in path named name.* that is not a .meta file, or
    /// null when no such file exists.
    /// </summary>
    private string FindFileExtension(string path, string name)
    {
        DirectoryInfo dInfo = new DirectoryInfo(path);
        FileInfo[] files = dInfo.GetFiles(string.Format("{0}.*", name), SearchOption.TopDirectoryOnly);

        for (int i = 0; i < files.Length; ++i)
        {
            if (files[i].Name.EndsWith(".meta"))
                continue;
            return string.Format("{0}/{1}", path, files[i].Name);
        }
        return null;
    }
}
