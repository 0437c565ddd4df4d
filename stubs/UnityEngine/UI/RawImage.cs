// Stand-in for the Unity engine: a uGUI texture image; the texture is kept, not drawn.
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }
}
