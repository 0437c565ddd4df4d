/*
 * Extends the bundle download with a byte cache keyed by a bundle name from IBundleNameProvider
 * and a version. StartRequest builds the bundle straight from cached bytes when they exist and
 * pass the hash check; otherwise it drops the entry and falls back to the download. The Update and
 * hook overrides then either poll the in-memory bundle creation or run the inherited download
 * path, writing fresh bytes back to the cache.
 */
using System.Collections.Generic;
using PriteRen.Loading;
using UnityEngine;

namespace Network.WebRequestBridge.UniWeb
{
    /// <summary>
    /// Обрабатывает закешированные AssetBundle
    /// </summary>
    public class WebRequestCachedBundle : WebRequestBundle
    {
        #region Fields

        private byte[] _cached;
        private string _name;
        private bool _loadFromCache;
        /// <summary>
        /// Stays -1 unless Init(ver, crc) is called. The crc-only Init inherited from the base
        /// class leaves it unchanged, so such requests read and write the cache under version -1.
        /// </summary>
        private int _version = -1;

        #endregion

        #region Ctor

        public WebRequestCachedBundle(string url, float timeout, IEnumerable<IHTTPField> paramsArray,
                                      IEnumerable<HTTPRequest.URLRequestHeader> headers,
                                      IEnumerable<HTTPPostBinaryData> binaryData, IServiceContainer container)
            : base(url, timeout, paramsArray, headers, binaryData, container)
        {
        }

        public WebRequestCachedBundle(string url, IServiceContainer container) : base(url, container)
        {
        }

        #endregion

        #region Public methods

        public void Init(int ver, string crc)
        {
            _version = ver;
            _crc = crc;
        }

        #endregion

        #region Overriden properies and methods

        /// <summary>
        /// Cached bytes take priority, so CheckCrc hashes the cache copy on the cache path.
        /// </summary>
        public override byte[] Bytes
        {
            get
            {
                if (_cached != null)
                {
                    return _cached;
                }
                return base.Bytes;
            }
        }

        public override void StartRequest()
        {
            CacheProvider cache = _container.Use<CacheProvider>();
            _name = _container.Use<IBundleNameProvider>().GetName(Url);
            _cached = cache.GetBytes(_name, _version);
            if (_cached == null)
            {
                base.StartRequest();
                return;
            }
            // The error fields are reset because the failed check set CRC_MISMATCH, which would
            // otherwise turn the fresh download into an error.
            if (!CheckCrc())
            {
                cache.ClearCache(_name);
                _cached = null;
                _errorCode = LoaderErrorCode.NONE;
                _errorMessage = string.Empty;
                base.StartRequest();
                return;
            }
            _loadFromCache = true;
            DebugLogs.D.Log("Resources", "Create bundle from cache");
            _bundleRequest = AssetBundle.CreateFromMemory(_cached);
        }

        public override bool Update()
        {
            // The cache path has no HTTP request, so base.Update would return true at once; this
            // branch polls the hook directly instead.
            if (_loadFromCache)
            {
                if (AdditionalLoadingActionsDone())
                {
                    InvokeDone();
                    return true;
                }
                return false;
            }
            return base.Update();
        }

        /// <summary>
        /// Clears the cache entry when the hash fails. Once a download has built its bundle, it
        /// stores the bytes under _name and _version.
        /// </summary>
        protected override bool AdditionalLoadingActionsDone()
        {
            CacheProvider cache = _container.Use<CacheProvider>();
            // On the download path this rejects bad bytes before the base hook builds a bundle.
            // After a pass _crc is empty, so the base class's own check returns true without
            // hashing.
            if (!CheckCrc())
            {
                cache.ClearCache(_name);
                return true;
            }
            bool done = base.AdditionalLoadingActionsDone();
            // Only a download that built a bundle is stored; on the cache path nothing is written back.
            if (done && !_loadFromCache && _errorCode == LoaderErrorCode.NONE)
            {
                cache.SetBytes(_name, _version, _request.response.Bytes);
            }
            return done;
        }

        #endregion
    }
}
