// Stand-in for the Unity engine: a uGUI toggle; changing isOn runs the onValueChanged listeners with the new value.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private ToggleEvent mOnValueChanged = new ToggleEvent();
        private bool mIsOn;

        public ToggleEvent onValueChanged
        {
            get { return mOnValueChanged; }
            set { mOnValueChanged = value; }
        }

        public bool isOn
        {
            get { return mIsOn; }
            set
            {
                if (mIsOn == value)
                    return;
                mIsOn = value;
                mOnValueChanged.Invoke(value);
            }
        }
    }
}
