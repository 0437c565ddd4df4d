// Tap detector: one finger that goes down and up without moving far, quickly, is a tap.
using System;
using UnityEngine;

public class InputProceesor
{
    /// <summary>
    /// Longest press in seconds, on the Time.time clock, that still counts as a tap.
    /// </summary>
    private const float MAX_TAP_TIME = 0.5f;
    /// <summary>
    /// How far the pointer may drift from its start, in the units of CurrentPosition, before the
    /// touch stops being a tap.
    /// </summary>
    private const float MAX_TAP_MOVE = 20f;

    public class Args
    {
        public Args(float lastTapTime, Vector2 lastTapPosition)
        {
            LastTapTime = lastTapTime;
            LastTapPosition = lastTapPosition;
        }

        public float LastTapTime { get; private set; }
        public Vector2 LastTapPosition { get; private set; }
    }

    private float mStartTime;
    private Vector2 mStartPosition;
    /// <summary>
    /// True only between a Start and the End or the Move that breaks the tap. Only a true value
    /// here lets End raise OnTap.
    /// </summary>
    private bool mPressed;

    public event Action<InputProceesor, Args> OnTap;

    public void OnInput(InputManager.InputEvent _event)
    {
        switch (_event.CurrentType)
        {
            case InputManager.InputEvent.Type.Start:
                mPressed = true;
                mStartTime = Time.time;
                mStartPosition = _event.CurrentPosition;
                break;
            case InputManager.InputEvent.Type.Move:
                // A move of (15, 15) from the start has length 21.2, which is over 20, so the
                // touch can no longer end as a tap.
                if (mPressed && (_event.CurrentPosition - mStartPosition).magnitude > MAX_TAP_MOVE)
                    mPressed = false;
                break;
            case InputManager.InputEvent.Type.End:
                // A release 0.4 s after Start passes this test; 0.6 s does not. The args carry the
                // release time and position, not the start ones.
                if (mPressed && Time.time - mStartTime <= MAX_TAP_TIME && OnTap != null)
                    OnTap(this, new Args(Time.time, _event.CurrentPosition));
                mPressed = false;
                break;
        }
    }
}
