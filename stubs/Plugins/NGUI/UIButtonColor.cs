// Stand-in for NGUI: UIButtonColor, the pressed / hovered / disabled state of a button.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    /// <summary>The object whose widget shows the state.</summary>
    public GameObject tweenTarget;

    protected State mState = State.Normal;

    public State state
    {
        get { return mState; }
    }

    public virtual void SetState(State state, bool instant)
    {
        mState = state;
    }

    // Reached through SendMessage("OnPress", bool) or called directly.
    public virtual void OnPress(bool isPressed)
    {
        if (enabled && mState != State.Disabled) SetState(isPressed ? State.Pressed : State.Normal, false);
    }

    protected virtual void Awake()
    {
        if (tweenTarget == null) tweenTarget = gameObject;
    }
}
