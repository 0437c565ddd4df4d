/*
 * Holds an asset's name, the Bundle it belongs to and an optional local path, all set only by the
 * constructor; ToString shows just the name.
 */
using UnityEngine;
using PriteRen.Bundling;

namespace PriteRen
{
	public class AssetInfo
	{
		public AssetInfo(string name, Bundle bundle, string localPath = "")
		{
			Name = name;
			this.Bundle = bundle;
			LocalPath = localPath;
		}
		
		public string Name { get; private set; }
		public Bundle Bundle { get; private set; }
		public string LocalPath { get; private set; }
		
		public override string ToString ()
		{
			return "AssetInfo :: "+Name;
		}
	}
}
