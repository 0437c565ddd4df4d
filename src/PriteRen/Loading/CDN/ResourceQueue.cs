/*
 * Builds CDN bundle URLs that embed the version in the file name and supplies them to the base
 * queue.
 */
using Utils;

namespace PriteRen.Loading.CDN
{
    public class ResourceQueue: PriteRen.Loading.ResourceQueue
    {
        public ResourceQueue(int queueSize, IServiceContainer container) : base(queueSize, container)
        {
        }

        #region Public methods

        /// <summary>
        /// Only the first two dot-separated parts are used: "Foo.unity3d" with version 12 and base
        /// B gives "BFoo.12.unity3d", and a name without a dot gives an empty string.
        /// </summary>
        public static string GetBundleUrl(string name, int version, string baseUrl)
        {
            // построение url для ресурса указаного имени
            var names = name.Split('.');
            var vers = version.ToString();
            if (names.Length < 2)
            {
                return string.Empty;
            }
            return baseUrl + names[0] + "." + vers + "." + names[1];
        }

        #endregion

        #region Protected methods

        protected override string GetBundleLoadUrl(string name, int version)
        {
            return GetBundleUrl(name, version, _container.Use<IConfig>().CdnURL);
        }

        #endregion
    }
}
