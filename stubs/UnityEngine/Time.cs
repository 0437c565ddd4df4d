// Stand-in for the Unity engine: Time, the frame clock that EngineLoop advances by a fixed step each frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static float sTime;
        internal static float sUnscaledTime;
        internal static float sDeltaTime;
        internal static int sFrameCount;

        public static float time { get { return sTime; } }

        public static float deltaTime { get { return sDeltaTime; } }

        public static float timeScale { get; set; } = 1f;

        // Unscaled frame time, so that runs repeat exactly.
        public static float realtimeSinceStartup { get { return sUnscaledTime; } }

        public static int frameCount { get { return sFrameCount; } }
    }
}
