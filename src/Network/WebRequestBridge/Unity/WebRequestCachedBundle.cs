// Cached bundle request of the Unity web client: the bundle is read from the cache for its
// version, or downloaded and kept there.
using UnityEngine;

namespace Network.WebRequestBridge.Unity
{
	public class WebRequestCachedBundle : WebRequestBundle
	{
		private int mVersion;
		private uint mCrc;

		public WebRequestCachedBundle( string _url )
			: base( _url )
		{
		}

		/// <summary>
		/// A CRC that is empty or not a number means no check.
		/// </summary>
		public void Init( int _version, string _crc )
		{
			mVersion = _version;
			if( !uint.TryParse( _crc, out mCrc ) )
				mCrc = 0;
		}

		public override void StartRequest()
		{
			mWww = WWW.LoadFromCacheOrDownload( Url, mVersion, mCrc );
		}
	}
}
