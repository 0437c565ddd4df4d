/*
 * Abstract base for request factories that also holds static state shared across all subclasses.
 * It keeps a lazily built factory singleton, which Instance creates from Config on first access
 * and Reinit rebuilds. It keeps a lazily chosen bundle name provider. It also has a proxy switch
 * that writes the global HTTP.Request.proxy using a proxy string read from an Android plugin.
 */
using UnityEngine;

namespace Network.WebRequestBridge
{
 public abstract class WebRequestFactory
 {
   private static WebRequestFactory mInstance;

   public abstract AWebRequest CreateWebRequest( string _url, System.Collections.Generic.IEnumerable<IHTTPField> _paramsArray, System.Collections.Generic.IEnumerable<HTTPRequest.URLRequestHeader> _headers, System.Collections.Generic.IEnumerable<HTTPPostBinaryData> _binaryData );
   public abstract AWebRequest CreateWebRequest( string _url );
   public abstract AWebRequest CreateBundleRequest( string _url );
   public abstract AWebRequest CreateBundleRequest( string _url, int _version );
   public abstract AWebRequest CreateBundleRequest( string _url, string _crc );
   public abstract AWebRequest CreateBundleRequest( string _url, int _version, string _crc );
  
  /// <summary>
  /// Reading gives true whenever a proxy is set, so after setting true it can still read false if
  /// the plugin reports nothing or the string is rejected.
  /// </summary>
  public static bool UseProxy {
    get{ return (HTTP.Request.proxy != null); }
    set{
      if( value )
      {
        string proxy = GetProxy();

        if( string.IsNullOrEmpty( proxy ) )
          HTTP.Request.proxy = null;
        else
        {
          // The Uri constructor throws on a string it cannot parse as an absolute URI; that is
          // logged and leaves no proxy.
          try
          {
            HTTP.Request.proxy = new System.Uri( proxy );
          }
          catch(System.Exception)
          {
            D.Log("error assigning proxy");
            HTTP.Request.proxy = null;
          }
        }
      }
      else
        HTTP.Request.proxy = null;
    }
  }
  public enum WebRequests
  {
   UNITY,
   UNIWEB
  }
  public static WebRequestFactory Instance
  {
   get
   {
    // On first access this reads Config.Instance.CurrentWebClient, so Config must be usable by
    // then.
    if( mInstance == null ) 
      Init( Config.Instance.CurrentWebClient );
    return mInstance;
   }
  }
  static void Init( WebRequests _type )
  {
    // Both clients use the UniWeb factory, the fuller design; Unity/ builds request types that
    // the project lacks.
    mInstance = new UniWeb.WebRequestFactory();
  }
  public static void Reinit( WebRequests _type )
   {
     // The cache is cleared first, so the next Instance call returns the freshly built factory.
     mInstance = null;
     Init( _type );
   }
  
  protected WebRequestFactory( )
  {
  }
  
  private static PriteRen.Loading.ABundleNameProvider mNameProvider;
  public static PriteRen.Loading.ABundleNameProvider NameProvider
  {
   get
   {
    if( mNameProvider == null )
    {
     // The choice is made once and cached; a later change to ResLoader does not switch providers.
     if( Config.Instance.ResLoader == Garsatia.Core.Config.ResourceLoaderType.REMOTE )
       mNameProvider = new PriteRen.Loading.Remote.BundleNameProvider();
     else
      mNameProvider = new PriteRen.Loading.CDN.BundleNameProvider();
    }
    return mNameProvider;
   }
  }
  
  public static string GetProxy()
  {
      using( AndroidJavaClass networkPlugin = new AndroidJavaClass( "com.sq.networkplugin.NetworkPlugin" ) )
      {
          string proxy = networkPlugin.CallStatic<string>( "getProxy" );
          
          if( string.IsNullOrEmpty( proxy ) )
              return string.Empty;

          D.Log( "Proxy: " + proxy );
          return "http://" + proxy;
      }
  }
 }
}
