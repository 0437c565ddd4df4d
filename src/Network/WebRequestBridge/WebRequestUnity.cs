using System.Collections.Generic;
using UnityEngine;

namespace Network.WebRequestBridge
{

    /// <summary>
    /// WebRequest implementation using Unity's WWW mechanism
    /// </summary>
    public class WebRequestUnity : WebRequestFormBased
    {
        /// <summary>
        /// Timeout in seconds, measured against Time.time, which is scaled game time.
        /// </summary>
        private const uint mMaxTimerInterval = 30;

        private WWW mWwwLoader;
        private float mRequestStartTime;

        public WebRequestUnity(string _url, IEnumerable<IHTTPField> _paramsArray, IEnumerable<HTTPRequest.URLRequestHeader> _headers)
            : base(_url, _paramsArray, _headers)
        {
        }

        public WebRequestUnity(string _url)
            : base(_url)
        {
        }

        public override void StartRequest()
        {
            if (mForm != null)
                mWwwLoader = new WWW(Url, mForm);
            else
                mWwwLoader = new WWW(Url);
            mRequestStartTime = Time.time;
        }

        public override bool Update()
        {
            if (mWwwLoader == null)
                return true;

            float currentTime = Time.time;

            // A start time of exactly 0 disables the timeout. After a timeout the loader is
            // cleared, so this call returns false and the next call returns true.
            if (mRequestStartTime > 0f && (currentTime - mRequestStartTime) > mMaxTimerInterval)
            {
                mWwwLoader = null;

                mErrorMessage = "request timeout";
                mErrorCode = LoaderErrorCode.TIMEOUT;
                InvokeError();

                return false;
            }

            if (!mWwwLoader.isDone)
                return false;

            bool isOk = true;

            isOk &= string.IsNullOrEmpty(mWwwLoader.error);

            if (!isOk)
            {
                mErrorMessage = mWwwLoader.error;
                mErrorCode = LoaderErrorCode.UNSPECIFIED;
                InvokeError();
            }
            else
                InvokeDone();

            return true;
        }

        public override void Dispose()
        {
            if (mWwwLoader != null)
            {
                mWwwLoader.Dispose();
                mWwwLoader = null;
            }
        }

        public override byte[] Bytes
        {
            // Bytes are only exposed for a finished request without an error; otherwise an empty
            // array is returned.
            get { return mWwwLoader != null && mWwwLoader.isDone && string.IsNullOrEmpty(mWwwLoader.error) ? mWwwLoader.bytes : new byte[0]; }
        }
    }
}
