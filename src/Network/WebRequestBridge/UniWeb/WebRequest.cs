/*
 * Sends an HTTP request through the HTTP.Request client, as a POST of the form when one was built
 * and as a GET otherwise, and is then polled by Update until it reports completion. Update turns a
 * client exception into TIMEOUT or UNSPECIFIED and fires the error callback. Otherwise it waits on
 * AdditionalLoadingActionsDone, the hook subclasses use for extra loading steps and for setting an
 * error code before the request finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Network.WebRequestBridge.UniWeb
{
    public class WebRequest : WebRequestFormBased
    {
        #region Fields

        protected HTTP.Request _request;
        protected float _timeout;

        #endregion

        #region Ctor

        public WebRequest(string url, float timeout, IEnumerable<IHTTPField> paramsArray,
                          IEnumerable<HTTPRequest.URLRequestHeader> headers,
                          IEnumerable<HTTPPostBinaryData> binaryData, IServiceContainer container)
            : base(url, paramsArray, headers, binaryData, container)
        {
            _timeout = timeout;
        }

        public WebRequest(string url, IServiceContainer container) : base(url, container)
        {
        }

        #endregion

        #region Overriden methods

        public override void StartRequest()
        {
            if (_form != null)
            {
                _request = new HTTP.Request(Url, _form);
            }
            else
            {
                _request = new HTTP.Request("GET", Url);
            }
            _request.timeout = _timeout;
            _request.Send();
        }

        /// <summary>
        /// Returns true once the request is finished, whether it ended done, with an error, or was
        /// never started, and false while polling must continue. A subclass that sets _errorCode in
        /// its hook turns a completed download into an error.
        /// </summary>
        public override bool Update()
        {
            if (_request == null)
            {
                return true;
            }
            if (!_request.isDone)
            {
                return false;
            }
            if (_request.exception != null)
            {
                _errorMessage = _request.exception.ToString();
                if (_request.exception is TimeoutException)
                {
                    _errorCode = LoaderErrorCode.TIMEOUT;
                }
                else
                {
                    _errorCode = LoaderErrorCode.UNSPECIFIED;
                }
                InvokeError();
            }
            else if (AdditionalLoadingActionsDone())
            {
                if (_errorCode != LoaderErrorCode.NONE)
                {
                    InvokeError();
                }
                else
                {
                    InvokeDone();
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        protected virtual bool AdditionalLoadingActionsDone()
        {
            return true;
        }

        public override byte[] Bytes
        {
            get
            {
                if (_request != null && _request.isDone)
                {
                    return _request.response.Bytes;
                }
                // Until the response has arrived, callers get an empty array rather than null.
                return new byte[0];
            }
        }

        #endregion
    }
}
