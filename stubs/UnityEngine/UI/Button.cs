// Stand-in for the Unity engine: a uGUI button; onClick.Invoke() runs its listeners as a click would.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent mOnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return mOnClick; }
            set { mOnClick = value; }
        }
    }
}
