// Stand-in for NGUI: UIPanel, the container that draws and clips the widgets under it.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] private float mAlpha = 1f;
    [SerializeField] private int mDepth;
    [SerializeField] private Vector4 mClipRange;

    // Shift of the clip region, kept opposite to the panel's own moves when it scrolls.
    internal Vector2 clipOffset;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>Clip region in the panel's space: centre (x, y) and size (z, w); size 0 means no clipping.</summary>
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    /// <summary>The clip region with the scroll offset applied.</summary>
    public Vector4 finalClipRegion
    {
        get { return new Vector4(mClipRange.x + clipOffset.x, mClipRange.y + clipOffset.y, mClipRange.z, mClipRange.w); }
    }

    /// <summary>Corners of the clip region, or of the screen when the panel does not clip.</summary>
    public override Vector3[] worldCorners
    {
        get
        {
            Vector4 r = finalClipRegion;
            float hw = (r.z > 0f ? r.z : Screen.width) * 0.5f;
            float hh = (r.w > 0f ? r.w : Screen.height) * 0.5f;
            Transform t = transform;
            return new Vector3[]
            {
                t.TransformPoint(new Vector3(r.x - hw, r.y - hh, 0f)),
                t.TransformPoint(new Vector3(r.x - hw, r.y + hh, 0f)),
                t.TransformPoint(new Vector3(r.x + hw, r.y + hh, 0f)),
                t.TransformPoint(new Vector3(r.x + hw, r.y - hh, 0f)),
            };
        }
    }

    /// <summary>Moves the panel while its clip region stays in place, as scrolling does.</summary>
    internal void MoveRelative(Vector3 delta)
    {
        transform.localPosition += delta;
        clipOffset -= new Vector2(delta.x, delta.y);
    }
}
