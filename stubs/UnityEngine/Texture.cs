// Stand-in for the Unity engine: Texture, the base of images; it keeps its size, draws nothing.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
}
