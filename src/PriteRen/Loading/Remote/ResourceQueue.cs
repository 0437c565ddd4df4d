/*
 * Builds bundle download URLs as BaseURL plus the bundle name; the version argument does not enter
 * the URL.
 */
namespace PriteRen.Loading.Remote
{
	using PriteRen.Loading;
	using UnityEngine;

	public class ResourceQueue : PriteRen.Loading.ResourceQueue
	{
		public ResourceQueue(int queueSize, IServiceContainer container) : base(queueSize, container)
		{
		}

		protected override string GetBundleLoadUrl(string name, int version)
		{
			return _container.Use<IConfig>().BaseURL + name;
		}
	}
}
