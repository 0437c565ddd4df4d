// Stand-in for NGUI: UIStretch, sizes its widget after a container widget or the screen.
using UnityEngine;

public class UIStretch : MonoBehaviour
{
    public enum Style
    {
        None,
        Horizontal,
        Vertical,
        Both,
    }

    public Style style = Style.None;
    /// <summary>The widget to stretch over; none means the screen.</summary>
    public GameObject container;
    public Vector2 relativeSize = new Vector2(1f, 1f);

    // Runs once, and again when sent the "Start" message.
    private void Start()
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget == null || style == Style.None) return;
        UIWidget box = container != null ? container.GetComponent<UIWidget>() : null;
        float w = box != null ? box.width : Screen.width;
        float h = box != null ? box.height : Screen.height;
        if (style == Style.Horizontal || style == Style.Both) widget.width = Mathf.RoundToInt(w * relativeSize.x);
        if (style == Style.Vertical || style == Style.Both) widget.height = Mathf.RoundToInt(h * relativeSize.y);
    }
}
