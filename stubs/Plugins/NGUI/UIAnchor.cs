// Stand-in for NGUI: UIAnchor, places its object at a side of a container widget or of the screen.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    public Side side = Side.Center;
    /// <summary>The widget to anchor to; none means the screen.</summary>
    public GameObject container;
    public Vector2 relativeOffset = Vector2.zero;
    public Vector2 pixelOffset = Vector2.zero;

    // Runs once, and again when sent the "Start" message.
    private void Start()
    {
        Transform parent = transform.parent;
        float left, right, bottom, top;
        UIRect rect = container != null ? container.GetComponent<UIRect>() : null;
        if (rect != null)
        {
            left = bottom = float.MaxValue;
            right = top = float.MinValue;
            Matrix4x4 toParent = parent != null ? parent.worldToLocalMatrix : Matrix4x4.identity;
            foreach (Vector3 corner in rect.worldCorners)
            {
                Vector3 p = toParent.MultiplyPoint3x4(corner);
                left = Mathf.Min(left, p.x); right = Mathf.Max(right, p.x);
                bottom = Mathf.Min(bottom, p.y); top = Mathf.Max(top, p.y);
            }
        }
        else
        {
            // UI units are screen pixels with the origin at the screen's centre.
            right = Screen.width * 0.5f; left = -right;
            top = Screen.height * 0.5f; bottom = -top;
        }
        float x = (left + right) * 0.5f, y = (bottom + top) * 0.5f;
        if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft) x = left;
        else if (side == Side.TopRight || side == Side.Right || side == Side.BottomRight) x = right;
        if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight) y = top;
        else if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight) y = bottom;
        x += relativeOffset.x * (right - left) + pixelOffset.x;
        y += relativeOffset.y * (top - bottom) + pixelOffset.y;
        transform.localPosition = new Vector3(x, y, transform.localPosition.z);
    }
}
