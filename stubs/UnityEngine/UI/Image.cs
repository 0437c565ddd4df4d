// Stand-in for the Unity engine: a uGUI sprite image; the sprite is kept, not drawn.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }
}
