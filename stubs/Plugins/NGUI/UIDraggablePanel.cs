// Stand-in for NGUI: UIDraggablePanel, a scroll view moved by dragging and by the scroll wheel.
using UnityEngine;

public class UIDraggablePanel : UIScrollView
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
    }

    public Movement movement = Movement.Horizontal;
    /// <summary>Units moved per unit of scroll-wheel delta.</summary>
    public float scrollWheelFactor = 50f;

    private bool mPressed;
    private bool mDragged;
    private Vector2 mLastTouch;

    public void Press(bool pressed)
    {
        bool finished = mPressed && !pressed && mDragged;
        mPressed = pressed;
        mDragged = false;
        mLastTouch = UICamera.lastTouchPosition;
        if (finished && onDragFinished != null) onDragFinished();
    }

    /// <summary>Follows the touch by the distance it moved since the last press or drag.</summary>
    public void Drag()
    {
        if (!mPressed) return;
        Vector2 delta = UICamera.lastTouchPosition - mLastTouch;
        mLastTouch = UICamera.lastTouchPosition;
        mDragged = true;
        MoveRelative(Constrain(new Vector3(delta.x, delta.y, 0f)));
    }

    public void Scroll(float delta)
    {
        MoveRelative(Constrain(new Vector3(delta, delta, 0f) * scrollWheelFactor));
    }

    private Vector3 Constrain(Vector3 delta)
    {
        if (movement == Movement.Horizontal) delta.y = 0f;
        else if (movement == Movement.Vertical) delta.x = 0f;
        return delta;
    }
}
