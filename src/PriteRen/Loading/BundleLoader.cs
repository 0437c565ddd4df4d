// Bundle loader: a request loader that hands out the AssetBundle its
// bundle request built.
using UnityEngine;

namespace PriteRen.Loading
{
    public class BundleLoader : RequestLoader
    {
        public AssetBundle AssetBundle
        {
            get { return AWebRequest != null ? AWebRequest.AssetBundle : null; }
        }
    }
}
