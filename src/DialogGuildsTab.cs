// Dialog tab button: a button that shows its page of a dialog; onChangeHandler runs each time the tab is chosen.
using System;
using UnityEngine;

public class DialogGuildsTab : MonoBehaviour
{
    [SerializeField]
    private UIButton _button;

    public Action onChangeHandler;

    public UIButton Button
    {
        get { return _button; }
    }

    /// <summary>Marks the tab chosen or not (the button shows pressed while chosen).</summary>
    public bool Selected
    {
        get { return !_button.isEnabled; }
        set { _button.isEnabled = !value; }
    }
}
