/*
 * Maps a bundle path to a shorter name; the CDN variant strips the CDN URL and ".unity3d", then
 * drops the last dotted suffix.
 */
using System;

namespace PriteRen.Loading
{
 public abstract class ABundleNameProvider
 {
   public abstract string GetName( string _bundleName );
   protected ABundleNameProvider(  )
   {
     // Do nothing
   }
 }
}

namespace PriteRen.Loading.CDN
{
  public class BundleNameProvider : ABundleNameProvider
  {
    public BundleNameProvider()
    {
      // Do nothing
    }
  
    public override string GetName( string _bundleName )
    {
      string from = _bundleName.Replace( Config.Instance.CdnURL, string.Empty )
        .Replace( ".unity3d", string.Empty );
      // With CdnURL "X", "Xui.main.unity3d" becomes "ui.main" and then "ui"; a name without a dot
      // gives -1 and Substring throws.
      int dot = from.LastIndexOf( Convert.ToChar( '.' ) );
      from = from.Substring( 0, dot );
      D.Log( 
        "from: " + _bundleName + 
        " to: " + from);
      return from;
    }
  }
}
