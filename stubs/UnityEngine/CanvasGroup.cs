// Stand-in for the Unity engine: CanvasGroup; it keeps its flags.
namespace UnityEngine
{
    public class CanvasGroup : Component
    {
        private bool mBlocksRaycasts = true;

        public bool blocksRaycasts { get { return mBlocksRaycasts; } set { mBlocksRaycasts = value; } }
        public bool ignoreParentGroups { get; set; }
    }
}
