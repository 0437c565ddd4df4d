// Stand-in for the Unity engine: SphereCollider, a sphere in the object's local space.
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        private float mRadius = 0.5f;

        public Vector3 center { get; set; }
        public float radius { get { return mRadius; } set { mRadius = value; } }

        // The radius scales with the largest axis of the object's scale.
        private float WorldRadius(Matrix4x4 toWorld)
        {
            float scale = Mathf.Max(toWorld.MultiplyVector(Vector3.right).magnitude,
                Mathf.Max(toWorld.MultiplyVector(Vector3.up).magnitude, toWorld.MultiplyVector(Vector3.forward).magnitude));
            return mRadius * scale;
        }

        public override Bounds bounds
        {
            get
            {
                Matrix4x4 toWorld = transform.localToWorldMatrix;
                float r = WorldRadius(toWorld);
                return new Bounds(toWorld.MultiplyPoint3x4(center), new Vector3(r, r, r) * 2f);
            }
        }

        internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Matrix4x4 toWorld = transform.localToWorldMatrix;
            Vector3 c = toWorld.MultiplyPoint3x4(center);
            float r = WorldRadius(toWorld);
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction);
            float q = oc.sqrMagnitude - r * r;
            float disc = b * b - q;
            // A ray that starts inside the sphere does not hit it.
            if (q < 0f || disc < 0f || b > 0f) return false;
            distance = -b - Mathf.Sqrt(disc);
            normal = (ray.GetPoint(distance) - c).normalized;
            return true;
        }
    }
}
