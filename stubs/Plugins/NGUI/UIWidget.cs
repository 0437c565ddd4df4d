// Stand-in for NGUI: UIWidget, a rectangle of the UI with a colour, a depth and a size; pivot at its centre.
using UnityEngine;

public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mDepth;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        // This only stores the colour, unlike NGUI, whose setter also invalidates the widget so it
        // is drawn again.
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int depth
    {
        get { return mDepth; }
        // This only stores the depth, unlike NGUI, whose setter also removes the widget from its
        // panel and adds it back, so the draw order follows the new depth.
        set { mDepth = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = Mathf.Max(0, value); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = Mathf.Max(0, value); }
    }

    public override Vector3[] worldCorners
    {
        get
        {
            float hw = mWidth * 0.5f, hh = mHeight * 0.5f;
            Transform t = transform;
            return new Vector3[]
            {
                t.TransformPoint(new Vector3(-hw, -hh, 0f)),
                t.TransformPoint(new Vector3(-hw, hh, 0f)),
                t.TransformPoint(new Vector3(hw, hh, 0f)),
                t.TransformPoint(new Vector3(hw, -hh, 0f)),
            };
        }
    }

    public Vector3 worldCenter
    {
        get { return transform.TransformPoint(Vector3.zero); }
    }

    /// <summary>The widget's rectangle as bounds in relativeTo's local space (world space when null).</summary>
    public Bounds CalculateBounds(Transform relativeTo)
    {
        Vector3[] corners = worldCorners;
        Matrix4x4 toLocal = relativeTo == null ? Matrix4x4.identity : relativeTo.worldToLocalMatrix;
        Bounds bounds = new Bounds(toLocal.MultiplyPoint3x4(corners[0]), Vector3.zero);
        for (int i = 1; i < corners.Length; i++)
            bounds.Encapsulate(toLocal.MultiplyPoint3x4(corners[i]));
        return bounds;
    }

    /// <summary>Snaps the position and the size to whole units.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
    }

    protected override void OnAnchor()
    {
        Transform parent = transform.parent;
        Vector3 pos = transform.localPosition;
        float left = pos.x - mWidth * 0.5f, right = pos.x + mWidth * 0.5f;
        float bottom = pos.y - mHeight * 0.5f, top = pos.y + mHeight * 0.5f;
        if (leftAnchor.target != null) left = Edge(leftAnchor, parent, true);
        if (rightAnchor.target != null) right = Edge(rightAnchor, parent, true);
        if (bottomAnchor.target != null) bottom = Edge(bottomAnchor, parent, false);
        if (topAnchor.target != null) top = Edge(topAnchor, parent, false);
        mWidth = Mathf.Max(0, Mathf.RoundToInt(right - left));
        mHeight = Mathf.Max(0, Mathf.RoundToInt(top - bottom));
        transform.localPosition = new Vector3((left + right) * 0.5f, (bottom + top) * 0.5f, pos.z);
    }

    protected override void KeepEdges()
    {
        Transform parent = transform.parent;
        Vector3 pos = transform.localPosition;
        Keep(leftAnchor, parent, true, pos.x - mWidth * 0.5f);
        Keep(rightAnchor, parent, true, pos.x + mWidth * 0.5f);
        Keep(bottomAnchor, parent, false, pos.y - mHeight * 0.5f);
        Keep(topAnchor, parent, false, pos.y + mHeight * 0.5f);
    }

    private static float Edge(AnchorPoint anchor, Transform parent, bool horizontal)
    {
        Vector2 span = TargetSpan(anchor, parent, horizontal);
        return Mathf.Lerp(span.x, span.y, anchor.relative) + anchor.absolute;
    }

    private static void Keep(AnchorPoint anchor, Transform parent, bool horizontal, float edge)
    {
        Vector2 span = TargetSpan(anchor, parent, horizontal);
        anchor.absolute = Mathf.RoundToInt(edge - Mathf.Lerp(span.x, span.y, anchor.relative));
    }
}
