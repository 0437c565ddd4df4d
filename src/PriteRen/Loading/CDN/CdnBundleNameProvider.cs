/*
 * Turns a CDN bundle URL into a bundle name by removing the configured CDN URL and the ".unity3d"
 * extension.
 */
using System;

namespace PriteRen.Loading.CDN
{
	public class CdnBundleNameProvider : ServiceBase, IBundleNameProvider
	{
		public string GetName (string bundleName)
		{
			var res = bundleName.Replace(this.Use<IConfig>().CdnURL, string.Empty).Replace(".unity3d", string.Empty);
			var index = res.LastIndexOf('.');
			// Cuts at the last dot: "ui/menu.v2" gives "ui/menu"; a name with no dot makes
			// Substring throw.
			res = res.Substring(0, index);
			DebugLogs.D.Log("Resources", "from: "+bundleName+" to: "+res);
			return res;
		}

	}
}
