// Stand-in for the Unity engine: the base of the uGUI layout groups, which size and place their active children.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour, ILayoutElement
    {
        private RectOffset mPadding = new RectOffset();
        private TextAnchor mChildAlignment = TextAnchor.UpperLeft;
        private readonly List<RectTransform> mRectChildren = new List<RectTransform>();
        private Vector2 mTotalMinSize;
        private Vector2 mTotalPreferredSize;
        private Vector2 mTotalFlexibleSize;

        public RectOffset padding
        {
            get { return mPadding; }
            set { mPadding = value; SetDirty(); }
        }

        public TextAnchor childAlignment
        {
            get { return mChildAlignment; }
            set { mChildAlignment = value; SetDirty(); }
        }

        protected RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        protected List<RectTransform> rectChildren
        {
            get { return mRectChildren; }
        }

        public float minWidth { get { return GetTotalMinSize(0); } }
        public float preferredWidth { get { return GetTotalPreferredSize(0); } }
        public float flexibleWidth { get { return GetTotalFlexibleSize(0); } }
        public float minHeight { get { return GetTotalMinSize(1); } }
        public float preferredHeight { get { return GetTotalPreferredSize(1); } }
        public float flexibleHeight { get { return GetTotalFlexibleSize(1); } }

        // Collects the children the layout places: the active ones with a RectTransform.
        public virtual void CalculateLayoutInputHorizontal()
        {
            // Unity also leaves out children whose ILayoutIgnorer, such as a LayoutElement, has
            // ignoreLayout set; this stub places those children too.
            mRectChildren.Clear();
            foreach (Transform child in transform)
            {
                RectTransform rect = child as RectTransform;
                if (rect != null && rect.gameObject.activeInHierarchy)
                    mRectChildren.Add(rect);
            }
        }

        public abstract void CalculateLayoutInputVertical();
        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();

        protected float GetTotalMinSize(int axis)
        {
            return mTotalMinSize[axis];
        }

        protected float GetTotalPreferredSize(int axis)
        {
            return mTotalPreferredSize[axis];
        }

        protected float GetTotalFlexibleSize(int axis)
        {
            return mTotalFlexibleSize[axis];
        }

        protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis)
        {
            mTotalMinSize[axis] = totalMin;
            mTotalPreferredSize[axis] = totalPreferred;
            mTotalFlexibleSize[axis] = totalFlexible;
        }

        // Where content of the given size starts, from the left or top edge, as childAlignment
        // places it in the space the padding leaves.
        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            float requiredSpace = requiredSpaceWithoutPadding + (axis == 0 ? padding.horizontal : padding.vertical);
            float surplus = rectTransform.rect.size[axis] - requiredSpace;
            float alignment = axis == 0 ? ((int)childAlignment % 3) * 0.5f : ((int)childAlignment / 3) * 0.5f;
            return (axis == 0 ? padding.left : padding.top) + surplus * alignment;
        }

        // Anchors the child to this rectangle's left (axis 0) or top (axis 1) edge and gives it
        // the size and the distance from that edge.
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            if (rect == null)
                return;
            float edge = axis == 0 ? 0f : 1f;
            Vector2 anchorMin = rect.anchorMin;
            Vector2 anchorMax = rect.anchorMax;
            anchorMin[axis] = edge;
            anchorMax[axis] = edge;
            rect.anchorMin = anchorMin;
            rect.anchorMax = anchorMax;
            Vector2 sizeDelta = rect.sizeDelta;
            sizeDelta[axis] = size;
            rect.sizeDelta = sizeDelta;
            Vector2 position = rect.anchoredPosition;
            position[axis] = axis == 0 ? pos + size * rect.pivot.x : -pos - size * (1f - rect.pivot.y);
            rect.anchoredPosition = position;
        }

        /// <summary>
        /// Unity also lays out again when the group is disabled or resized or its children change;
        /// in this stub only enabling and the property setters do.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            SetDirty();
        }

        // Lays out at once: sizes are gathered from the deepest groups up, then placed from this
        // group down, width before height.
        protected void SetDirty()
        {
            // Unity only marks the layout for a rebuild later in the frame, starting from the root
            // group; here only the groups at or under this one are laid out.
            if (!enabled || !gameObject.activeInHierarchy || rectTransform == null)
                return;
            LayoutGroup[] groups = GetComponentsInChildren<LayoutGroup>();
            for (int i = groups.Length - 1; i >= 0; i--)
                groups[i].CalculateLayoutInputHorizontal();
            foreach (LayoutGroup group in groups)
                group.SetLayoutHorizontal();
            for (int i = groups.Length - 1; i >= 0; i--)
                groups[i].CalculateLayoutInputVertical();
            foreach (LayoutGroup group in groups)
                group.SetLayoutVertical();
        }
    }
}
