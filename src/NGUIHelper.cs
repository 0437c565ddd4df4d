// NGUIHelper: small button and tween helpers for NGUI widgets.
using System;
using UnityEngine;

public static class NGUIHelper
{
    public static void ButtonEnable(UIButton button, bool enable)
    {
        button.isEnabled = enable;
    }

    /// <summary>Disables the button; the returned action enables it again.</summary>
    public static Action LockButton(UIButton button)
    {
        button.isEnabled = false;
        return () => button.isEnabled = true;
    }

    /// <summary>Shows the object's buttons in their hover look, to point the player at them.</summary>
    public static void Highlight(GameObject go)
    {
        foreach (UIButtonColor button in go.GetComponentsInChildren<UIButtonColor>(true))
            button.SetState(UIButtonColor.State.Hover, true);
    }

    /// <summary>Stops and removes every tween on the object and its children.</summary>
    public static void RemoveAllTweens(GameObject go)
    {
        foreach (UITweener tween in go.GetComponentsInChildren<UITweener>(true))
            UnityEngine.Object.Destroy(tween);
    }
}
