// UINumberInput: a whole-number field with minus and plus buttons, kept between MinValue and MaxValue.
using System.Collections.Generic;
using UnityEngine;

public class UINumberInput : MonoBehaviour
{
    [SerializeField] private UIButton _decreaseButton;
    [SerializeField] private UIButton _increaseButton;
    [SerializeField] private UILabel _valueLabel;

    private int _value;
    private int _minValue;
    private int _maxValue = int.MaxValue;

    /// <summary>Runs each time Value changes, by a button or by code (also when a new limit moves it).</summary>
    public List<EventDelegate> onValueChanged = new List<EventDelegate>();

    public int Value
    {
        get { return _value; }
        set
        {
            int clamped = Mathf.Clamp(value, _minValue, _maxValue);
            _valueLabel.text = clamped.ToString();
            if (clamped == _value) return;
            _value = clamped;
            EventDelegate.Execute(onValueChanged);
        }
    }

    public int MinValue
    {
        get { return _minValue; }
        set { _minValue = value; Value = _value; }
    }

    public int MaxValue
    {
        get { return _maxValue; }
        set { _maxValue = value; Value = _value; }
    }

    private void Awake()
    {
        EventDelegate.Add(_decreaseButton.onClick, () => Value = _value - 1);
        EventDelegate.Add(_increaseButton.onClick, () => Value = _value + 1);
    }
}
