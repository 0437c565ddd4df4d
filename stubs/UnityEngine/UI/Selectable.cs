// Stand-in for the Unity engine: the base of the uGUI controls, which may be made not interactable.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        private bool mInteractable = true;

        public bool interactable
        {
            get { return mInteractable; }
            set { mInteractable = value; }
        }
    }
}
