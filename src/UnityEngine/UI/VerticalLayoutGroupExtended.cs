/*
 * Lays out children vertically like Unity's vertical layout group. On the vertical axis, though,
 * each child's min, preferred and flexible sizes are multiplied by its local y scale, so a scaled
 * child takes the space it appears to take. The horizontal axis uses the base group's unscaled
 * calculation. Unity calls the Calculate methods before the Set methods, and the Set pass reads
 * the totals that SetLayoutInputForAxis stored. Update marks the layout dirty every frame, so it
 * is rebuilt continually.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace UnityEngine.UI
{
    	public class VerticalLayoutGroupExtended : HorizontalOrVerticalLayoutGroup
	{
		protected VerticalLayoutGroupExtended()
        {}
		
		public override void CalculateLayoutInputHorizontal()
		{
			base.CalculateLayoutInputHorizontal();
			CalcAlongAxis(0, true);
		}

		public override void CalculateLayoutInputVertical()
		{
			CalcAlongAxisWithScale(1, true);
		}

		public override void SetLayoutHorizontal()
		{
			SetChildrenAlongAxis(0, true);
		}
		
		public override void SetLayoutVertical()
		{
			SetChildrenAlongAxisWithScale(1, true);
		}

        protected void CalcAlongAxisWithScale(int axis, bool isVertical) {
            float combinedPadding = (axis == 0 ? padding.horizontal : padding.vertical);
            float totalMin = combinedPadding;
            float totalPreferred = combinedPadding;
            float totalFlexible = 0;

            // True when laying out across the stacking direction. For this vertical group, axis 0
            // gives true and axis 1 gives false.
            bool alongOtherAxis = (isVertical ^ (axis == 1));
            for (int i = 0; i < rectChildren.Count; i++) {
                RectTransform child = rectChildren[i];
                // Picks the scale component for the axis; a scale of 0.5 halves the child's
                // contribution.
                float scale = axis == 0 ? rectChildren[i].localScale.x : rectChildren[i].localScale.y;
                float min = LayoutUtility.GetMinSize(child, axis) * scale;
                float preferred = LayoutUtility.GetPreferredSize(child, axis) * scale;
                float flexible = LayoutUtility.GetFlexibleSize(child, axis) * scale;

                // Forced expansion gives each child a flexible size of at least 1, applied after
                // scaling.
                if (axis == 0 ? childForceExpandWidth : childForceExpandHeight)
                    flexible = Mathf.Max(flexible, 1);

                // Across the stack, the largest child plus padding sets the totals. Along the
                // stack, sizes and spacing add up.
                if (alongOtherAxis) {
                    totalMin = Mathf.Max(min + combinedPadding, totalMin);
                    totalPreferred = Mathf.Max(preferred + combinedPadding, totalPreferred);
                    totalFlexible = Mathf.Max(flexible, totalFlexible);
                }
                else {
                    totalMin += min + spacing;
                    totalPreferred += preferred + spacing;
                    totalFlexible += flexible;
                }
            }

            // Removes the spacing added after the last child. For example, three children 20 tall
            // with spacing 5 and padding 10 give 10 + 3 × 25 − 5 = 80.
            if (!alongOtherAxis && rectChildren.Count > 0) {
                totalMin -= spacing;
                totalPreferred -= spacing;
            }
            // Keeps the preferred total from falling below the min total.
            totalPreferred = Mathf.Max(totalMin, totalPreferred);
            SetLayoutInputForAxis(totalMin, totalPreferred, totalFlexible, axis);
        }

		
		protected void SetChildrenAlongAxisWithScale(int axis, bool isVertical)
		{
			float size = rectTransform.rect.size[axis];
			bool alongOtherAxis = (isVertical ^ (axis == 1));
			if (alongOtherAxis) {
				// Sizes in this branch are not multiplied by the child's local scale.
				float innerSize = size - (axis == 0 ? padding.horizontal : padding.vertical);
				for (int i = 0; i < rectChildren.Count; i++) {
					RectTransform child = rectChildren[i];
					float min = LayoutUtility.GetMinSize(child, axis);
					float preferred = LayoutUtility.GetPreferredSize(child, axis);
					float flexible = LayoutUtility.GetFlexibleSize(child, axis);
					if (axis == 0 ? childForceExpandWidth : childForceExpandHeight)
						flexible = Mathf.Max(flexible, 1);
								
					// The child's size is the inner size, clamped between its min and either the
					// full size (when flexible) or its preferred size.
					float requiredSpace = Mathf.Clamp(innerSize, min, flexible > 0 ? size : preferred);
					float startOffset = GetStartOffset(axis, requiredSpace);
					SetChildAlongAxis(child, axis, startOffset, requiredSpace);
				}
			}
			else {
				float pos = (axis == 0 ? padding.left : padding.top);
				// With no flexible space and content smaller than the rect, the start is shifted
				// by the child alignment, using the content size without padding.
				if (GetTotalFlexibleSize(axis) == 0 && GetTotalPreferredSize(axis) < size)
                    pos = GetStartOffset(axis, GetTotalPreferredSize(axis) - (axis == 0 ? padding.horizontal : padding.vertical));
							
				float minMaxLerp = 0;
				// How far the rect reaches from the min total toward the preferred total. For
				// example, min 60, preferred 100 and size 80 give 0.5. Equal totals leave it at 0,
				// which avoids dividing by zero.
				if (GetTotalMinSize(axis) != GetTotalPreferredSize(axis))
					minMaxLerp = Mathf.Clamp01((size - GetTotalMinSize(axis)) / (GetTotalPreferredSize(axis) - GetTotalMinSize(axis)));
							
				float scaleFactor = 0;
				// Space beyond the preferred total is shared per unit of flexible size. For
				// example, 40 extra with a total flexible of 2 gives 20 per unit.
				if (size > GetTotalPreferredSize(axis)) {
					if (GetTotalFlexibleSize(axis) > 0)
						scaleFactor = (size - GetTotalPreferredSize(axis)) / GetTotalFlexibleSize(axis);
				}
							
				for (int i = 0; i < rectChildren.Count; i++) {
					RectTransform child = rectChildren[i];
				    float scale = axis == 0 ? rectChildren[i].localScale.x : rectChildren[i].localScale.y;
				    float min = LayoutUtility.GetMinSize(child, axis)*scale;
				    float preferred = LayoutUtility.GetPreferredSize(child, axis)*scale;
				    float flexible = LayoutUtility.GetFlexibleSize(child, axis)*scale;
				    if (axis == 0 ? childForceExpandWidth : childForceExpandHeight)
				        flexible = Mathf.Max(flexible, 1);
								
					// Each child gets its scaled min-to-preferred lerp plus its share of the extra
					// space, and the next child starts after this one plus spacing.
					float childSize = Mathf.Lerp(min, preferred, minMaxLerp);
					childSize += flexible * scaleFactor;
					SetChildAlongAxis(child, axis, pos, childSize);
					pos += childSize + spacing;
				}
			}
		}

        /// <summary>
        /// Unity calls Update every frame, so the layout is recalculated each frame, including
        /// after a child's scale changes.
        /// </summary>
        private void Update()
        {
            SetDirty();
        }
    }
}
