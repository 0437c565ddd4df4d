// WWW-based bundle request of the Unity web client: the download read as an asset bundle.
using UnityEngine;

namespace Network.WebRequestBridge.Unity
{
	public class WebRequestBundle : WebRequest
	{
		public WebRequestBundle( string _url )
			: base( _url )
		{
		}

		public override AssetBundle AssetBundle
		{
			get { return mWww != null && mWww.isDone && string.IsNullOrEmpty( mWww.error ) ? mWww.assetBundle : null; }
		}
	}
}
