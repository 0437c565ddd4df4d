// Stand-in for NGUI: UIInput, a text field shown by a label. No keyboard reaches it here: its text is set by code.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    /// <summary>Returns the typed character to add, or 0 to refuse it.</summary>
    public delegate char OnValidate(string text, int charIndex, char addedChar);

    /// <summary>The input that has the keyboard focus.</summary>
    internal static UIInput selection;

    private UILabel label;
    /// <summary>Shown by the label while the input is empty.</summary>
    public string defaultText = "";
    /// <summary>Maximum length, 0 for none.</summary>
    public int characterLimit;
    public OnValidate onValidate;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    [SerializeField] private string mValue = "";
    private bool mStarted;

    public string value
    {
        get { return mValue; }
        set { Set(value, true); }
    }

    public bool isSelected
    {
        get { return selection == this; }
        set
        {
            if (value) selection = this;
            else if (selection == this) selection = null;
        }
    }

    /// <summary>Sets the text; with notify, a change runs onChange.</summary>
    public void Set(string value, bool notify = true)
    {
        if (value == null) value = "";
        if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
        if (value == mValue) return;
        mValue = value;
        UpdateLabel();
        if (notify) EventDelegate.Execute(onChange);
    }

    /// <summary>Finds the label; its first text becomes the default text.</summary>
    public void Start()
    {
        if (mStarted) return;
        mStarted = true;
        if (label == null) label = GetComponentInChildren<UILabel>();
        if (label != null && string.IsNullOrEmpty(defaultText)) defaultText = label.text;
        UpdateLabel();
    }

    private void OnDisable()
    {
        isSelected = false;
    }

    private void UpdateLabel()
    {
        if (label != null) label.text = string.IsNullOrEmpty(mValue) ? defaultText : mValue;
    }
}
