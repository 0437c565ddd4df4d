// Stand-in for the Unity engine: TextMesh, 3D text; it keeps its text.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text { get; set; }
    }
}
