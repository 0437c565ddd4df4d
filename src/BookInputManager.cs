// Book input: turns a horizontal drag on its collider (NGUI OnPress/OnDrag messages) into a swipe left or right.
using System;
using UnityEngine;

public class BookInputManager : MonoBehaviour
{
    public enum Direction
    {
        Left,
        Right
    }

    [SerializeField] private float mMinSwipe = 50f;

    private float mDragX;

    public event Action<Direction> OnSwipe;

    private void OnPress(bool pressed)
    {
        if (pressed)
        {
            mDragX = 0f;
            return;
        }
        if (Mathf.Abs(mDragX) < mMinSwipe || OnSwipe == null)
            return;
        OnSwipe(mDragX > 0 ? Direction.Right : Direction.Left);
    }

    private void OnDrag(Vector2 delta)
    {
        mDragX += delta.x;
    }
}
