// Stand-in for the Unity engine: a uGUI layout group that stacks its children in a row or a column.
namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's class, this stub has no childControlWidth, childControlHeight,
    /// childScaleWidth, childScaleHeight or reverseArrangement. Every child is sized by the group
    /// and placed in order, as in Unity with control on, scale off and no reversal.
    /// </summary>
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        private float mSpacing;
        private bool mChildForceExpandWidth = true;
        private bool mChildForceExpandHeight = true;

        public float spacing
        {
            get { return mSpacing; }
            set { mSpacing = value; SetDirty(); }
        }

        public bool childForceExpandWidth
        {
            get { return mChildForceExpandWidth; }
            set { mChildForceExpandWidth = value; SetDirty(); }
        }

        public bool childForceExpandHeight
        {
            get { return mChildForceExpandHeight; }
            set { mChildForceExpandHeight = value; SetDirty(); }
        }

        // Along the stack the sizes add up with spacing between; across it the largest counts.
        protected void CalcAlongAxis(int axis, bool isVertical)
        {
            float padding = axis == 0 ? this.padding.horizontal : this.padding.vertical;
            float totalMin = padding;
            float totalPreferred = padding;
            float totalFlexible = 0f;
            bool across = isVertical ^ (axis == 1);
            foreach (RectTransform child in rectChildren)
            {
                float min = LayoutUtility.GetMinSize(child, axis);
                float preferred = LayoutUtility.GetPreferredSize(child, axis);
                float flexible = ChildFlexible(child, axis);
                if (across)
                {
                    totalMin = Mathf.Max(min + padding, totalMin);
                    totalPreferred = Mathf.Max(preferred + padding, totalPreferred);
                    totalFlexible = Mathf.Max(flexible, totalFlexible);
                }
                else
                {
                    totalMin += min + spacing;
                    totalPreferred += preferred + spacing;
                    totalFlexible += flexible;
                }
            }
            if (!across && rectChildren.Count > 0)
            {
                totalMin -= spacing;
                totalPreferred -= spacing;
            }
            SetLayoutInputForAxis(totalMin, Mathf.Max(totalMin, totalPreferred), totalFlexible, axis);
        }

        // Across the stack each child fills the inner size within its min and preferred (or all of
        // it when flexible); along it the children go from min towards preferred size as room
        // allows, and room beyond the preferred total goes to the flexible ones.
        protected void SetChildrenAlongAxis(int axis, bool isVertical)
        {
            float size = rectTransform.rect.size[axis];
            float padding = axis == 0 ? this.padding.horizontal : this.padding.vertical;
            if (isVertical ^ (axis == 1))
            {
                foreach (RectTransform child in rectChildren)
                {
                    float min = LayoutUtility.GetMinSize(child, axis);
                    float preferred = LayoutUtility.GetPreferredSize(child, axis);
                    float required = Mathf.Clamp(size - padding, min, ChildFlexible(child, axis) > 0f ? size : preferred);
                    SetChildAlongAxis(child, axis, GetStartOffset(axis, required), required);
                }
                return;
            }
            float pos = axis == 0 ? this.padding.left : this.padding.top;
            float totalMin = GetTotalMinSize(axis);
            float totalPreferred = GetTotalPreferredSize(axis);
            float totalFlexible = GetTotalFlexibleSize(axis);
            if (totalFlexible == 0f && totalPreferred < size)
                pos = GetStartOffset(axis, totalPreferred - padding);
            float minMaxLerp = totalMin != totalPreferred ? Mathf.Clamp01((size - totalMin) / (totalPreferred - totalMin)) : 0f;
            float perFlexible = size > totalPreferred && totalFlexible > 0f ? (size - totalPreferred) / totalFlexible : 0f;
            foreach (RectTransform child in rectChildren)
            {
                float childSize = Mathf.Lerp(LayoutUtility.GetMinSize(child, axis), LayoutUtility.GetPreferredSize(child, axis), minMaxLerp);
                childSize += ChildFlexible(child, axis) * perFlexible;
                SetChildAlongAxis(child, axis, pos, childSize);
                pos += childSize + spacing;
            }
        }

        // Force-expand makes every child at least 1 flexible.
        private float ChildFlexible(RectTransform child, int axis)
        {
            float flexible = LayoutUtility.GetFlexibleSize(child, axis);
            return (axis == 0 ? childForceExpandWidth : childForceExpandHeight) ? Mathf.Max(flexible, 1f) : flexible;
        }
    }
}
