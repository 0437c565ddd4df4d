/*
 * Holds an asset's name and its optional folder, normalized so "a\b" becomes "/a/b" and a null or
 * empty folder becomes empty.
 */
using System;
using UnityEngine;

public class AssetInfo
{
    public AssetInfo(string _name, string _localDir)
    {
        Name = _name;
        LocalDir = string.IsNullOrEmpty(_localDir) ? string.Empty : "/" + _localDir.Replace('\\', '/');
    }

    public string Name { get; private set; }
    public string LocalDir { get; private set; }

    public override string ToString()
    {
        return "AssetInfo :: " + LocalDir;
    }
}
