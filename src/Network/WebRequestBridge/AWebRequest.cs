// Web request base: one request polled through Update, raising OnDone or OnError once.
using System;
using UnityEngine;

namespace Network.WebRequestBridge
{
    public abstract class AWebRequest : IDisposable
    {
        public event Action OnDone;
        public event Action OnError;

        /// <summary>
        /// Subclasses reach these through the protected m-prefixed aliases or directly, and both
        /// names share the same storage.
        /// </summary>
        protected LoaderErrorCode _errorCode = LoaderErrorCode.NONE;
        protected string _errorMessage = string.Empty;

        protected AWebRequest(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }

        public LoaderErrorCode ErrorCode
        {
            get { return _errorCode; }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
        }

        /// <summary>The error code under the name the WWW-era requests use.</summary>
        protected LoaderErrorCode mErrorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        protected string mErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        /// <summary>
        /// Set only by Dispose here, so an override that skips base.Dispose leaves it false.
        /// </summary>
        public bool Disposed { get; private set; }

        public abstract void StartRequest();

        /// <summary>Returns true once the request has finished (done or failed).</summary>
        public abstract bool Update();

        /// <summary>
        /// Bytes is abstract, while AssetBundle defaults to null, so only subclasses that load
        /// bundles need to override it.
        /// </summary>
        public abstract byte[] Bytes { get; }

        public virtual AssetBundle AssetBundle
        {
            get { return null; }
        }

        public virtual void Dispose()
        {
            Disposed = true;
        }

        protected void InvokeDone()
        {
            // Copying the delegate first means a handler removed between the null test and the
            // call cannot cause a null invocation.
            Action done = OnDone;
            if (done != null)
                done();
        }

        protected void InvokeError()
        {
            // As with InvokeDone, nothing is raised when no handler is subscribed.
            Action error = OnError;
            if (error != null)
                error();
        }
    }
}
