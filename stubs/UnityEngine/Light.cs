// Stand-in for the Unity engine: Light, a light source; it lights nothing here but keeps its intensity.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1f;
    }
}
