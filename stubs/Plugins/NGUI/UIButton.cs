// Stand-in for NGUI: UIButton, runs its onClick delegates when clicked.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    // The button whose onClick list is running; a click from a handler is not taken.
    private static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>A disabled button takes no clicks; its collider, if any, is switched with it.</summary>
    public virtual bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            return col == null ? mState != State.Disabled : col.enabled;
        }
        set
        {
            if (isEnabled == value) return;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    // Reached through SendMessage("OnClick") as the UI camera sends it, or called directly.
    public virtual void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try
        {
            EventDelegate.Execute(onClick);
        }
        finally
        {
            current = null;
        }
    }
}
