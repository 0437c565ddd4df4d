// Stand-in for NGUI: UIRect, the base of widgets and panels, with its four edge anchors.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    /// <summary>One edge's anchor: the edge sits at `relative` between the target's two sides, plus `absolute` units.</summary>
    [System.Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;
        internal UIRect rect;

        public AnchorPoint() { }

        public AnchorPoint(float relative)
        {
            this.relative = relative;
        }

        public void Set(Transform target, float relative, float absolute)
        {
            this.target = target;
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint(0f);
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint(0f);
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    private bool mAnchorsCached;

    public abstract float alpha { get; set; }

    /// <summary>The rectangle's corners in world space: bottom-left, top-left, top-right, bottom-right.</summary>
    public abstract Vector3[] worldCorners { get; }

    private bool isAnchored
    {
        get { return leftAnchor.target != null || rightAnchor.target != null || bottomAnchor.target != null || topAnchor.target != null; }
    }

    /// <summary>Looks up the rectangles of the anchor targets again (after a target changed).</summary>
    public void ResetAnchors()
    {
        mAnchorsCached = true;
        Cache(leftAnchor);
        Cache(rightAnchor);
        Cache(bottomAnchor);
        Cache(topAnchor);
    }

    /// <summary>Moves and resizes the rectangle so its anchored edges follow their targets.</summary>
    public void UpdateAnchors()
    {
        if (!mAnchorsCached) ResetAnchors();
        if (isAnchored) OnAnchor();
    }

    /// <summary>Anchors all four edges to the target, keeping them where they are now.</summary>
    public void SetAnchor(Transform t)
    {
        leftAnchor.target = t;
        rightAnchor.target = t;
        bottomAnchor.target = t;
        topAnchor.target = t;
        ResetAnchors();
        if (t != null) KeepEdges();
    }

    /// <summary>Anchors all four edges to the UIRoot above, keeping them where they are now.</summary>
    public void AnchorToUIRoot()
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        if (root != null) SetAnchor(root.transform);
    }

    protected virtual void OnAnchor() { }

    // Sets each anchor's absolute offset so that the edges stay where they are.
    protected virtual void KeepEdges() { }

    protected virtual void Update()
    {
        if (isAnchored) UpdateAnchors();
    }

    /// <summary>The span (low, high) of the anchor's target along one axis, in the given space.</summary>
    internal static Vector2 TargetSpan(AnchorPoint anchor, Transform space, bool horizontal)
    {
        Vector3[] corners = anchor.rect != null ? anchor.rect.worldCorners : new Vector3[] { anchor.target.position };
        float lo = float.MaxValue, hi = float.MinValue;
        Matrix4x4 toSpace = space != null ? space.worldToLocalMatrix : Matrix4x4.identity;
        foreach (Vector3 corner in corners)
        {
            Vector3 p = toSpace.MultiplyPoint3x4(corner);
            float v = horizontal ? p.x : p.y;
            lo = Mathf.Min(lo, v);
            hi = Mathf.Max(hi, v);
        }
        return new Vector2(lo, hi);
    }

    private static void Cache(AnchorPoint anchor)
    {
        anchor.rect = anchor.target != null ? anchor.target.GetComponent<UIRect>() : null;
    }
}
