// Stand-in for the Unity engine: Sprite, an image asset referenced by uGUI images.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
