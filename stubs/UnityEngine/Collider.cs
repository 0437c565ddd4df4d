// Stand-in for the Unity engine: Collider, the base of the shapes that Physics ray casts hit.
namespace UnityEngine
{
    public class Collider : Component
    {
        private bool mEnabled = true;

        public bool enabled { get { return mEnabled; } set { mEnabled = value; } }

        // The world-space box around the shape.
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            Vector3 min = bounds.min, max = bounds.max;
            return new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
        }

        // The distance along the ray to the shape's surface, with the point and the outward normal.
        internal virtual bool Intersect(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            return false;
        }
    }
}
