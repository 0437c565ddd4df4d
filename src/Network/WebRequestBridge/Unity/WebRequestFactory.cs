/*
 * Concrete factory that maps each creation call onto a request type: plain requests become
 * WebRequest, a bundle with no version or CRC becomes WebRequestBundle, and any bundle with a
 * version or CRC becomes WebRequestCachedBundle. Cached bundles are configured through Init before
 * being returned.
 */
using UnityEngine;
using Network.WebRequestBridge;

namespace Network.WebRequestBridge.Unity
{
	public class WebRequestFactory : Network.WebRequestBridge.WebRequestFactory
	{
		public WebRequestFactory()
		{
		}

		public override AWebRequest CreateWebRequest( string _url, System.Collections.Generic.IEnumerable<IHTTPField> _paramsArray, System.Collections.Generic.IEnumerable<HTTPRequest.URLRequestHeader> _headers, System.Collections.Generic.IEnumerable<HTTPPostBinaryData> _binaryData )
		{
			return new WebRequest( _url, _paramsArray, _headers, _binaryData );
		}

		public override AWebRequest CreateWebRequest( string _url )
		{
			return new WebRequest( _url );
		}

		public override AWebRequest CreateBundleRequest( string _url )
		{
			return new WebRequestBundle( _url );
		}

		public override AWebRequest CreateBundleRequest( string _url, int _version )
		{
			// Init runs before the request leaves the factory, so callers always receive a cached
			// bundle that already has its version set; here the CRC argument is left empty.
			WebRequestCachedBundle wr = new WebRequestCachedBundle( _url );
			wr.Init( _version, string.Empty );
			return wr;
		}

		/// <summary>
		/// The CRC is checked only by the cached download, so a CRC-only request is cached under
		/// version 0.
		/// </summary>
		public override AWebRequest CreateBundleRequest( string _url, string _crc )
		{
			return CreateBundleRequest( _url, 0, _crc );
		}

		public override AWebRequest CreateBundleRequest( string _url, int _version, string _crc )
		{
			WebRequestCachedBundle wr = new WebRequestCachedBundle( _url );
			wr.Init( _version, _crc );
			return wr;
		}
	}
}
