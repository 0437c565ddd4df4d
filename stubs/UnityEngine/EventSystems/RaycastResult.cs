// Stand-in for the Unity engine: one object hit by an EventSystem raycast.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject;
        // How deep in the hierarchy the hit object is; deeper objects draw over their parents.
        public int depth;
    }
}
