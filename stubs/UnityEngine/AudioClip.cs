// Stand-in for the Unity engine: AudioClip, a sound asset; no samples are loaded, so it lasts 0 s.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get { return 0f; } }
    }
}
