// Stand-in for the Unity engine: Physics ray casts against the box and sphere colliders of the
// active objects.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider collider in EngineLoop.FindObjects(typeof(Collider)))
            {
                float distance;
                Vector3 normal;
                if (!collider.enabled || !collider.Intersect(ray, out distance, out normal)) continue;
                RaycastHit hit = new RaycastHit();
                hit.collider = collider;
                hit.distance = distance;
                hit.point = ray.GetPoint(distance);
                hit.normal = normal;
                hits.Add(hit);
            }
            return hits.ToArray();
        }
    }
}
