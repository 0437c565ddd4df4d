/*
 * Turns a bundle URL into a short name by removing the configured base URL and ".unity3d", then
 * logs both.
 */
namespace PriteRen.Loading.Remote
{
	public class BundleNameProvider : ABundleNameProvider
	{
		public BundleNameProvider()
		{
		}

		public override string GetName(string _bundleName)
		{
			var name = _bundleName.Replace(Config.Instance.BaseURL, string.Empty).Replace(".unity3d", string.Empty);

			D.Log("from: " + _bundleName + " to: " + name);
			return name;
		}
	}
}
