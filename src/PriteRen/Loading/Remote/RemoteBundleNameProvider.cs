/*
 * Turns a bundle URL into a resource name by removing BaseURL and ".unity3d": BaseURL +
 * "ui/Menu.unity3d" gives "ui/Menu".
 */
namespace PriteRen.Loading.Remote
{
	public class RemoteBundleNameProvider : ServiceBase, IBundleNameProvider
	{
		public string GetName(string bundleName)
		{
			string resName = bundleName.Replace(Use<IConfig>().BaseURL, string.Empty).Replace(".unity3d", string.Empty);			
			DebugLogs.D.Log(DebugTags.Resources, "from: " + bundleName + " to: " + resName);
			return resName;
		}
	}
}
