// Stand-in for the Unity engine: Material, it keeps its main texture and its tiling.
namespace UnityEngine
{
    public class Material : Object
    {
        public Material()
        {
            mainTextureScale = new Vector2(1f, 1f);
        }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            mainTextureScale = source.mainTextureScale;
            mainTextureOffset = source.mainTextureOffset;
        }

        public Texture mainTexture { get; set; }
        public Vector2 mainTextureScale { get; set; }
        public Vector2 mainTextureOffset { get; set; }
    }
}
