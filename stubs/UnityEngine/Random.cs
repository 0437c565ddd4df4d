// Stand-in for the Unity engine: Random, the engine's own random numbers.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random sRandom = new System.Random();

        /// <summary>
        /// NextDouble stays below 1, so this never gives 1 and Range(float) never reaches max; the
        /// engine's value can be 1.
        /// </summary>
        public static float value { get { return (float)sRandom.NextDouble(); } }

        // Both ends included.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // max excluded; min when the range is empty.
        public static int Range(int min, int max) { return min < max ? sRandom.Next(min, max) : min; }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = sRandom.NextDouble() * 2.0 * System.Math.PI;
                float radius = (float)System.Math.Sqrt(sRandom.NextDouble());
                return new Vector2((float)System.Math.Cos(angle) * radius, (float)System.Math.Sin(angle) * radius);
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 p;
                do
                {
                    p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                }
                while (p.sqrMagnitude > 1f);
                return p;
            }
        }
    }
}
