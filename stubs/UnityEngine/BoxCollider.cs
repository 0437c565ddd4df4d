// Stand-in for the Unity engine: BoxCollider, a box in the object's local space.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        private Vector3 mSize = Vector3.one;

        public Vector3 center { get; set; }
        public Vector3 size { get { return mSize; } set { mSize = value; } }

        public override Bounds bounds
        {
            get
            {
                Matrix4x4 toWorld = transform.localToWorldMatrix;
                Vector3 half = mSize * 0.5f;
                Bounds result = new Bounds(toWorld.MultiplyPoint3x4(center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z);
                    result.Encapsulate(toWorld.MultiplyPoint3x4(center + corner));
                }
                return result;
            }
        }

        // Slab test in local space; the normal goes back to world space by the inverse transpose.
        internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Matrix4x4 toLocal = transform.worldToLocalMatrix;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin) - center;
            Vector3 d = toLocal.MultiplyVector(ray.direction);
            Vector3 half = mSize * 0.5f;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int axisIn = -1;
            float signIn = 0f;
            for (int axis = 0; axis < 3; axis++)
            {
                float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
                float da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                float ha = axis == 0 ? half.x : axis == 1 ? half.y : half.z;
                if (Mathf.Abs(da) < 1e-9f)
                {
                    if (oa < -ha || oa > ha) return false;
                    continue;
                }
                float t1 = (-ha - oa) / da, t2 = (ha - oa) / da;
                float sign = -1f;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; sign = 1f; }
                if (t1 > tMin) { tMin = t1; axisIn = axis; signIn = sign; }
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax) return false;
            }
            // A ray that starts inside the box does not hit it.
            if (tMin < 0f || axisIn < 0) return false;
            Vector3 hitLocal = o + d * tMin + center;
            distance = (transform.localToWorldMatrix.MultiplyPoint3x4(hitLocal) - ray.origin).magnitude;
            normal = new Vector3(toLocal[axisIn, 0], toLocal[axisIn, 1], toLocal[axisIn, 2]).normalized * signIn;
            return true;
        }
    }
}
