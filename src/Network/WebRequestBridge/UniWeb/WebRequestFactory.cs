/*
 * Maps the request-factory calls to this namespace's request classes. Plain calls build
 * WebRequest, the unversioned bundle call builds WebRequestBundle, and each versioned or hashed
 * bundle call builds WebRequestCachedBundle configured through Init.
 */
using System.Collections.Generic;

namespace Network.WebRequestBridge.UniWeb
{
    /// <summary>
    /// Фабрика создания запросов 
    /// </summary>
    public class WebRequestFactory : BaseRequestFactory
    {
        #region Overriden methods

        public override AWebRequest CreateWebRequest(string url, float timeout, IEnumerable<IHTTPField> paramsArray,
                                                     IEnumerable<HTTPRequest.URLRequestHeader> headers,
                                                     IEnumerable<HTTPPostBinaryData> binaryData, IServiceContainer container)
        {
            return new WebRequest(url, timeout, paramsArray, headers, binaryData, container);
        }

        public override AWebRequest CreateWebRequest(string url, IServiceContainer container)
        {
            return new WebRequest(url, container);
        }

        public override AWebRequest CreateBundleRequest(string url, float timeout, IServiceContainer container)
        {
            return new WebRequestBundle(url, container);
        }

        /// <summary>
        /// An empty crc turns the hash check off, so only the version keys the cache.
        /// </summary>
        public override AWebRequest CreateBundleRequest(string url, int version, float timeout, IServiceContainer container)
        {
            var r = new WebRequestCachedBundle(url, container);
            r.Init(version, string.Empty);
            return r;
        }

        /// <summary>
        /// Uses the base Init(crc), so the cache version stays at its default of -1.
        /// </summary>
        public override AWebRequest CreateBundleRequest(string url, string crc, float timeout, IServiceContainer container)
        {
            var r = new WebRequestCachedBundle(url, container);
            r.Init(crc);
            return r;
        }

        /// <summary>
        /// With both keys set, a cache hit still has to match the hash before it is used.
        /// </summary>
        public override AWebRequest CreateBundleRequest(string url, int version, string crc, float timeout, IServiceContainer container)
        {
            var r = new WebRequestCachedBundle(url, container);
            r.Init(version, crc);
            return r;
        }

        #endregion
    }
}
