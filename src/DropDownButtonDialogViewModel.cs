/*
 * Holds what a drop-down button dialog shows: its button values, default value, side and arrow
 * alignment, each raising a change notification when assigned. All four setters are private, so
 * Initialize is the only way to fill them. It assigns side, alignment and default first and the
 * button list last, so the list is the last property to notify and the only one that is validated.
 */
using System;
using System.Collections.Generic;
using Common.Models;

public class DropDownButtonDialogViewModel : DropDownDialogViewModel
{
    private List<DropDownValue> _buttonValues;
    private DropDownValue _defaultValue;
    private DropDownSide _dropDownSide;
    private ArrowAlign _arrowAlign;

    public DropDownButtonDialogViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }

    /// <summary>
    /// Collection of dropDown button values
    /// </summary>
    public List<DropDownValue> ButtonValues
    {
        get { return _buttonValues; }
        private set
        {
            // An empty list throws ArgumentOutOfRangeException; a null list throws
            // NullReferenceException on Count. In either case the field and the notification are
            // not reached.
            if (value.Count == 0) throw new ArgumentOutOfRangeException("ButtonValues", "ButtonValues can't be empty!");
            _buttonValues = value;
            PropertyChanged(() => ButtonValues);
        }
    }

    /// <summary>
    /// Button that should be shown as first otherwise as last
    /// </summary>
    public DropDownValue DefaultValue
    {
        get { return _defaultValue; }
        private set
        {
            _defaultValue = value;
            PropertyChanged(() => DefaultValue);
        }
    }

    public DropDownSide DropDownSide
    {
        get { return _dropDownSide; }
        private set
        {
            _dropDownSide = value;
            PropertyChanged(() => DropDownSide);
        }
    }

    public ArrowAlign ArrowAlign
    {
        get { return _arrowAlign; }
        private set
        {
            _arrowAlign = value;
            PropertyChanged(() => ArrowAlign);
        }
    }

    public void Initialize(List<DropDownValue> buttonValues, DropDownValue defaultValue, DropDownSide side, ArrowAlign align)
    {
        DropDownSide = side;
        ArrowAlign = align;
        DefaultValue = defaultValue;
        // Assigned last, so if the list is rejected, the side, alignment and default already hold
        // the new values.
        ButtonValues = buttonValues;
    }
}
