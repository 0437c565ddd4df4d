// Stand-in for the Unity engine: Gizmos, editor drawing; it keeps its colour and matrix, draws nothing.
namespace UnityEngine
{
    public static class Gizmos
    {
        private static Color sColor = Color.white;
        private static Matrix4x4 sMatrix = Matrix4x4.identity;

        public static Color color { get { return sColor; } set { sColor = value; } }
        public static Matrix4x4 matrix { get { return sMatrix; } set { sMatrix = value; } }

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
