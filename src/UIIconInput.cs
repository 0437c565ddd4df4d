// UIIconInput: an icon picked from a list of sprite names with previous and next buttons, shown in a sprite of its colour.
using System;
using UnityEngine;

public class UIIconInput : MonoBehaviour
{
    [SerializeField] private UIButton _previousButton;
    [SerializeField] private UIButton _nextButton;
    [SerializeField] private UISprite _icon;

    private string[] _iconNames = new string[0];
    private int _currentIndex;

    /// <summary>Raised when the buttons pick another icon; setting CurrentIconName from code does not raise it.</summary>
    public event Action CurrentIndexChanged;

    public string[] IconNames
    {
        get { return _iconNames; }
        set { _iconNames = value; _currentIndex = 0; Show(); }
    }

    /// <summary>A name that is not in IconNames is shown as it is; the buttons then start from the first icon.</summary>
    public string CurrentIconName
    {
        get { return _icon.spriteName; }
        set
        {
            int index = Array.IndexOf(_iconNames, value);
            _currentIndex = index < 0 ? 0 : index;
            _icon.spriteName = value;
        }
    }

    public Color CurrentIconColor
    {
        get { return _icon.color; }
        set { _icon.color = value; }
    }

    private void Awake()
    {
        EventDelegate.Add(_previousButton.onClick, () => Step(-1));
        EventDelegate.Add(_nextButton.onClick, () => Step(1));
    }

    private void Step(int delta)
    {
        if (_iconNames.Length == 0) return;
        _currentIndex = (_currentIndex + delta + _iconNames.Length) % _iconNames.Length;
        Show();
        if (CurrentIndexChanged != null) CurrentIndexChanged();
    }

    private void Show()
    {
        if (_currentIndex < _iconNames.Length) _icon.spriteName = _iconNames[_currentIndex];
    }
}
