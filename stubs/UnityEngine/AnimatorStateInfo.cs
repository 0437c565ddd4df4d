// Stand-in for the Unity engine: AnimatorStateInfo, the state an Animator layer is in.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int nameHash { get { return fullPathHash; } }
        public int fullPathHash { get; internal set; }
    }
}
