// Stand-in for the Unity engine: the uGUI transform, a rectangle placed in its parent's rectangle by anchors, pivot and size.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        private Vector2 mAnchorMin = new Vector2(0.5f, 0.5f);
        private Vector2 mAnchorMax = new Vector2(0.5f, 0.5f);
        private Vector2 mPivot = new Vector2(0.5f, 0.5f);
        private Vector2 mSizeDelta = new Vector2(100f, 100f);

        // Anchors and pivot move the reference point of anchoredPosition, which keeps its value,
        // so the rectangle moves as it does in the editor.
        public Vector2 anchorMin
        {
            get { return mAnchorMin; }
            set { Vector2 position = anchoredPosition; mAnchorMin = value; anchoredPosition = position; }
        }

        public Vector2 anchorMax
        {
            get { return mAnchorMax; }
            set { Vector2 position = anchoredPosition; mAnchorMax = value; anchoredPosition = position; }
        }

        public Vector2 pivot
        {
            get { return mPivot; }
            set { Vector2 position = anchoredPosition; mPivot = value; anchoredPosition = position; }
        }

        // The size beyond the part of the parent's size that the anchors span.
        public Vector2 sizeDelta
        {
            get { return mSizeDelta; }
            set { mSizeDelta = value; }
        }

        // The pivot's position from the anchors' reference point in the parent's rectangle.
        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 reference = AnchorReference();
                return new Vector2(localPosition.x - reference.x, localPosition.y - reference.y);
            }
            set
            {
                Vector2 reference = AnchorReference();
                localPosition = new Vector3(reference.x + value.x, reference.y + value.y, localPosition.z);
            }
        }

        // In local space: the pivot is at the origin.
        public Rect rect
        {
            get
            {
                Rect parentRect = ParentRect();
                float width = mSizeDelta.x + (mAnchorMax.x - mAnchorMin.x) * parentRect.width;
                float height = mSizeDelta.y + (mAnchorMax.y - mAnchorMin.y) * parentRect.height;
                return new Rect(-mPivot.x * width, -mPivot.y * height, width, height);
            }
        }

        private Rect ParentRect()
        {
            RectTransform parentRect = parent as RectTransform;
            return parentRect != null ? parentRect.rect : new Rect(0f, 0f, 0f, 0f);
        }

        private Vector2 AnchorReference()
        {
            Rect parentRect = ParentRect();
            float x = Mathf.Lerp(mAnchorMin.x, mAnchorMax.x, mPivot.x);
            float y = Mathf.Lerp(mAnchorMin.y, mAnchorMax.y, mPivot.y);
            return new Vector2(parentRect.x + x * parentRect.width, parentRect.y + y * parentRect.height);
        }
    }
}
