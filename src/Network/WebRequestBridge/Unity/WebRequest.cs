// WWW-based request of the Unity web client: a GET, or a POST of its form, polled through Update.
using System.Collections.Generic;
using UnityEngine;

namespace Network.WebRequestBridge.Unity
{
	public class WebRequest : WebRequestFormBased
	{
		protected WWW mWww;

		public WebRequest( string _url, IEnumerable<IHTTPField> _paramsArray, IEnumerable<HTTPRequest.URLRequestHeader> _headers, IEnumerable<HTTPPostBinaryData> _binaryData )
			: base( _url, _paramsArray, _headers, _binaryData, null )
		{
		}

		public WebRequest( string _url )
			: base( _url )
		{
		}

		public override void StartRequest()
		{
			mWww = mForm != null ? new WWW( Url, mForm ) : new WWW( Url );
		}

		/// <summary>
		/// True once the request has ended (done or failed) and its event has been raised.
		/// </summary>
		public override bool Update()
		{
			if( mWww == null )
				return true;
			if( !mWww.isDone )
				return false;
			if( !string.IsNullOrEmpty( mWww.error ) )
			{
				mErrorMessage = mWww.error;
				mErrorCode = LoaderErrorCode.UNSPECIFIED;
				InvokeError();
			}
			else
				InvokeDone();
			return true;
		}

		public override byte[] Bytes
		{
			get { return mWww != null && mWww.isDone && string.IsNullOrEmpty( mWww.error ) ? mWww.bytes : new byte[0]; }
		}

		public override void Dispose()
		{
			if( mWww != null )
			{
				mWww.Dispose();
				mWww = null;
			}
			base.Dispose();
		}
	}
}
