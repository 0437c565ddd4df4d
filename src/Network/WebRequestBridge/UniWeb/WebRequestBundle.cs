/*
 * Downloads an asset bundle with a timeout of 90, set by both constructors, and can check the
 * downloaded bytes against an MD5 hex string given through Init before building the bundle from
 * the response. The steps run inside the AdditionalLoadingActionsDone hook that WebRequest.Update
 * polls. Each call advances one stage and returns false until the bundle request finishes, and any
 * error code it sets makes Update fire the error callback instead of done.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

namespace Network.WebRequestBridge.UniWeb
{
    public class WebRequestBundle : WebRequest
    {
        #region Fields

        protected AssetBundleCreateRequest _bundleRequest;
        protected string _crc = string.Empty;

        #endregion

        #region Ctor

        public WebRequestBundle(string url, float timeout, IEnumerable<IHTTPField> paramsArray,
                                IEnumerable<HTTPRequest.URLRequestHeader> headers,
                                IEnumerable<HTTPPostBinaryData> binaryData, IServiceContainer container)
            : base(url, timeout, paramsArray, headers, binaryData, container)
        {
            _timeout = 90;
        }

        public WebRequestBundle(string url, IServiceContainer container) : base(url, container)
        {
            _timeout = 90;
        }

        #endregion

        #region Public methods

        public void Init(string crc)
        {
            _crc = crc;
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// A failed hash returns true at once, so Update ends with CRC_MISMATCH. The first passing
        /// call starts the asynchronous bundle creation, and later calls poll it.
        /// </summary>
        protected override bool AdditionalLoadingActionsDone()
        {
            if (!CheckCrc())
            {
                return true;
            }

            if (_bundleRequest == null)
            {
                if (_request == null || _request.response == null)
                {
                    return false;
                }
                _bundleRequest = _request.response.AssetBundleCreateRequest();
                return false;
            }
            if (_bundleRequest.isDone)
            {
                // A request disposed while the bundle was building unloads it with false, which
                // keeps any assets already loaded from it.
                if (Disposed && AssetBundle != null)
                {
                    AssetBundle.Unload(false);
                }
                else if (AssetBundle == null)
                {
                    // The reply was not a bundle (e.g. the CDN's "not found" page).
                    _errorCode = LoaderErrorCode.NULL_BUNDLE;
                    _errorMessage = "no asset bundle in the reply";
                }
                return true;
            }
            return false;
        }

        #endregion

        #region Properties

        public override AssetBundle AssetBundle
        {
            get
            {
                if (_bundleRequest != null && _bundleRequest.isDone)
                {
                    return _bundleRequest.assetBundle;
                }
                return null;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Hashes Bytes with MD5 and formats the digest as lowercase hex without dashes, so the
        /// 16-byte digest becomes a 32-character string that is compared to _crc ignoring case. An
        /// empty _crc passes, and a match clears _crc so repeated polling skips the hash.
        /// </summary>
        protected bool CheckCrc()
        {
            if (string.IsNullOrEmpty(_crc))
            {
                return true;
            }
            byte[] bytes = Bytes;
            MD5 md5 = MD5.Create();
            byte[] hash = md5.ComputeHash(bytes);
            string result = BitConverter.ToString(hash);
            result = result.Replace("-", string.Empty);
            result = result.ToLower();
            DebugLogs.D.Log("Request", Url + " downloded: " + result + " required: " + _crc);
            if (result.Equals(_crc, StringComparison.OrdinalIgnoreCase))
            {
                _crc = string.Empty;
                return true;
            }
            else
            {
                _errorCode = LoaderErrorCode.CRC_MISMATCH;
                _errorMessage = "wrong crc. downloded: " + result + " required: " + _crc;
                return false;
            }
        }

        #endregion
    }
}
