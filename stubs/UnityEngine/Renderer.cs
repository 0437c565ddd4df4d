// Stand-in for the Unity engine: Renderer; it draws nothing but keeps its material.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material mMaterial;
        private bool mOwnMaterial;

        public Material sharedMaterial
        {
            get { return mMaterial; }
            set { mMaterial = value; mOwnMaterial = false; }
        }

        // The first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!mOwnMaterial)
                {
                    mMaterial = mMaterial != null ? new Material(mMaterial) : new Material();
                    mOwnMaterial = true;
                }
                return mMaterial;
            }
            set { mMaterial = value; mOwnMaterial = true; }
        }
    }
}
