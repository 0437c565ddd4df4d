// Stand-in for NGUI: UIToggle, a check box or, with a group number, a radio button.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    private static readonly List<UIToggle> list = new List<UIToggle>();

    /// <summary>Toggles of the same non-zero group are exclusive: switching one on switches the others off.</summary>
    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] private bool mIsActive;

    public bool value
    {
        get { return mIsActive; }
        // In a group, a toggle is switched off only by switching another one on.
        set { if (group == 0 || value) Set(value); }
    }

    private void Set(bool state)
    {
        if (mIsActive == state) return;
        mIsActive = state;
        if (state && group != 0)
        {
            foreach (UIToggle other in list.ToArray())
            {
                if (other != this && other.group == group) other.Set(false);
            }
        }
        EventDelegate.Execute(onChange);
    }

    // Reached through SendMessage("OnClick") or called directly.
    public void OnClick()
    {
        if (enabled) value = !value;
    }

    private void OnEnable()
    {
        list.Add(this);
    }

    private void OnDisable()
    {
        list.Remove(this);
    }
}
