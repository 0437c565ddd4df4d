// Stand-in for NGUI: UIScrollView, a clipped panel whose content scrolls by moving the panel.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    /// <summary>Runs when a drag of the content ends (the touch that moved it lifts).</summary>
    public OnDragNotification onDragFinished;

    private UIPanel mPanel;
    private Vector3 mStartPosition;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    /// <summary>Scrolls back to where the content started.</summary>
    public void ResetPosition()
    {
        MoveRelative(mStartPosition - transform.localPosition);
    }

    /// <summary>Scrolls by the delta; the clip region stays in place.</summary>
    protected void MoveRelative(Vector3 delta)
    {
        if (panel != null) panel.MoveRelative(delta);
        else transform.localPosition += delta;
    }

    protected virtual void Awake()
    {
        mStartPosition = transform.localPosition;
    }
}
