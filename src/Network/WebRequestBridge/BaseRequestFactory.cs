// Request factory base: joins the two factory designs. It is the old
// static WebRequestFactory (WebRequestFactory.Instance) and the container service IRequestFactory
// at once; every overload without a container hands on to the container overloads with its own
// container (the one it was registered in, else Locator's).
using System.Collections.Generic;

namespace Network.WebRequestBridge
{
    public abstract class BaseRequestFactory : WebRequestFactory, IRequestFactory
    {
        /// <summary>Timeout in seconds for the overloads that take none, as the WWW requests use.</summary>
        private const float DefaultTimeout = 30f;

        /// <summary>
        /// Null until SetContainer runs, and OwnContainer falls back to Locator's container
        /// meanwhile.
        /// </summary>
        public IServiceContainer Container { get; private set; }

        public bool IsDisposed { get; private set; }

        public virtual void SetContainer(IServiceContainer container)
        {
            Container = container;
        }

        public virtual void OnContainerSet()
        {
        }

        private IServiceContainer OwnContainer
        {
            // Read on every call, so a container set after construction is used from then on, and
            // earlier requests go to Locator's container.
            get { return Container ?? Locator.Container; }
        }

        /// <summary>
        /// Subclasses implement these six container-taking overloads, and every other overload in
        /// this class funnels into one of them.
        /// </summary>
        public abstract AWebRequest CreateWebRequest(string url, float timeout, IEnumerable<IHTTPField> paramsArray,
                                                     IEnumerable<HTTPRequest.URLRequestHeader> headers,
                                                     IEnumerable<HTTPPostBinaryData> binaryData, IServiceContainer container);
        public abstract AWebRequest CreateWebRequest(string url, IServiceContainer container);
        public abstract AWebRequest CreateBundleRequest(string url, float timeout, IServiceContainer container);
        public abstract AWebRequest CreateBundleRequest(string url, int version, float timeout, IServiceContainer container);
        public abstract AWebRequest CreateBundleRequest(string url, string crc, float timeout, IServiceContainer container);
        public abstract AWebRequest CreateBundleRequest(string url, int version, string crc, float timeout, IServiceContainer container);

        public AWebRequest CreateWebRequest(string url, float timeout, IEnumerable<IHTTPField> paramsArray,
                                            IEnumerable<HTTPRequest.URLRequestHeader> headers, IEnumerable<HTTPPostBinaryData> binaryData)
        {
            // Keeps the caller's timeout and only adds the container.
            return CreateWebRequest(url, timeout, paramsArray, headers, binaryData, OwnContainer);
        }

        public override AWebRequest CreateWebRequest(string url, IEnumerable<IHTTPField> paramsArray,
                                                     IEnumerable<HTTPRequest.URLRequestHeader> headers, IEnumerable<HTTPPostBinaryData> binaryData)
        {
            // The inherited overload takes no timeout, so DefaultTimeout is filled in: a call with
            // url and fields becomes the six-argument call with 30 seconds and OwnContainer.
            return CreateWebRequest(url, DefaultTimeout, paramsArray, headers, binaryData, OwnContainer);
        }

        public override AWebRequest CreateWebRequest(string url)
        {
            // This overload takes no timeout at all, so timeout handling is left to the subclass's
            // url-and-container method.
            return CreateWebRequest(url, OwnContainer);
        }

        public AWebRequest CreateBundleRequest(string url, float timeout)
        {
            return CreateBundleRequest(url, timeout, OwnContainer);
        }

        /// <summary>Cached, checked against no hash and any cached version.</summary>
        public AWebRequest CreateCachedBundleRequest(string url, float timeout)
        {
            // Goes to the crc-taking overload with an empty crc string, not to the plain
            // url-and-timeout one.
            return CreateBundleRequest(url, string.Empty, timeout, OwnContainer);
        }

        public AWebRequest CreateBundleRequest(string url, string crc, float timeout)
        {
            return CreateBundleRequest(url, crc, timeout, OwnContainer);
        }

        public AWebRequest CreateCachedBundleRequest(string url, string crc, float timeout)
        {
            // Makes exactly the same call as CreateBundleRequest(url, crc, timeout).
            return CreateBundleRequest(url, crc, timeout, OwnContainer);
        }

        public override AWebRequest CreateBundleRequest(string url)
        {
            return CreateBundleRequest(url, DefaultTimeout, OwnContainer);
        }

        public override AWebRequest CreateBundleRequest(string url, int version)
        {
            // Example: CreateBundleRequest(url, 3) becomes CreateBundleRequest(url, 3, 30f,
            // OwnContainer).
            return CreateBundleRequest(url, version, DefaultTimeout, OwnContainer);
        }

        public override AWebRequest CreateBundleRequest(string url, string crc)
        {
            return CreateBundleRequest(url, crc, DefaultTimeout, OwnContainer);
        }

        public override AWebRequest CreateBundleRequest(string url, int version, string crc)
        {
            return CreateBundleRequest(url, version, crc, DefaultTimeout, OwnContainer);
        }
    }
}
