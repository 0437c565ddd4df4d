/*
 * Factory contract for AWebRequest objects: plain web requests and asset bundle requests, with
 * crc, cached and version variants, plus overloads that take an IServiceContainer.
 */
using System.Collections.Generic;

namespace Network.WebRequestBridge
{
    public interface IRequestFactory : IServiceBase
    {
        /// <summary>
        /// The full overload carries a timeout, form fields, headers and binary post data, while
        /// the single-url overload takes none of these.
        /// </summary>
        AWebRequest CreateWebRequest(string url, float timeout, IEnumerable<IHTTPField> paramsArray, IEnumerable<HTTPRequest.URLRequestHeader> headers, IEnumerable<HTTPPostBinaryData> binaryData);

        AWebRequest CreateWebRequest(string url);

        AWebRequest CreateBundleRequest(string url, float timeout);
        AWebRequest CreateCachedBundleRequest(string url, float timeout);
        AWebRequest CreateBundleRequest(string url, string crc, float timeout);
        AWebRequest CreateCachedBundleRequest(string url, string crc, float timeout);

        AWebRequest CreateWebRequest(string url, IServiceContainer container);
        AWebRequest CreateBundleRequest(string url, float timeout, IServiceContainer container);
        AWebRequest CreateBundleRequest(string url, string crc, float timeout, IServiceContainer container);
        /// <summary>
        /// Only this overload takes an int version alongside the crc.
        /// </summary>
        AWebRequest CreateBundleRequest(string url, int version, string crc, float timeout, IServiceContainer container);
    }
}
