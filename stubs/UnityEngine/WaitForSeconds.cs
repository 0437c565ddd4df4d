// Stand-in for the Unity engine: WaitForSeconds, resumes a coroutine once game time has moved on.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }
}
