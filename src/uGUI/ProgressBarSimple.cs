/*
 * Sets a mask's width to Progress times this object's own RectTransform width. For example, 0.25
 * on a bar 200 wide gives 50.
 */
using UnityEngine;

namespace uGUI
{
    public class ProgressBarSimple : MonoBehaviour 
    {
        [SerializeField]
        private RectTransform mask;

        public float Progress
        {
            set
            {
                // Zero or negative input becomes a tiny positive value, so the mask width is never
                // zero or negative.
                if (value <= 0f)
                {
                    value = 1e-07f;
                }

                mask.sizeDelta = new Vector2(value * ((transform as RectTransform).sizeDelta.x), mask.sizeDelta.y);
            }
        }
    }
}
