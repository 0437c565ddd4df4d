// Stand-in for the Unity engine: AnimationClip, an animation asset; it has no curves, so it lasts 0 s.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get { return 0f; } }
    }
}
