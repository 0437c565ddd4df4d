// Stand-in for the Unity engine: AssetBundleCreateRequest, the bundle made from bytes in memory.
namespace UnityEngine
{
    public class AssetBundleCreateRequest : AsyncOperation
    {
        private readonly AssetBundle mBundle;

        internal AssetBundleCreateRequest(AssetBundle bundle) { mBundle = bundle; }

        public AssetBundle assetBundle { get { return mBundle; } }
    }
}
