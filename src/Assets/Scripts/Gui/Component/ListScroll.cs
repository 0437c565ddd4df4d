// ListScroll: the scroll view of a list, set back to the list's start when its content changes.
using UnityEngine;

namespace Assets.Scripts.Gui.Component
{
    public class ListScroll : MonoBehaviour
    {
        [SerializeField]
        private UIScrollView _scrollView;

        public void Invalidate()
        {
            _scrollView.ResetPosition();
        }
    }
}
