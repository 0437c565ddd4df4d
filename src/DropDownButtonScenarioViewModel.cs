using System.Collections.Generic;
using System.Linq;
using Common.Models;

/// <summary>
/// Collects drop-down values before any dialog exists; subclasses may append to ButtonValues after
/// Initialize.
/// </summary>
public class DropDownButtonScenarioViewModel : ViewModelBase
{
    protected List<DropDownValue> ButtonValues;
    protected DropDownValue DefaultValue;
    protected DropDownSide DropDownSide;
    protected ArrowAlign ArrowAlign;

    public DropDownButtonScenarioViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }

    /// <summary>
    /// Determines if there are buttons to show
    /// </summary>
    internal bool IsAbleToShow
    {
        // Valid only after Initialize, which guarantees a non-null list. False means the dialog
        // must not be created, because its view model rejects an empty list.
        get { return ButtonValues.Any(); }
    }

    /// <summary>
    /// Prepares all data for showing drop down view
    /// </summary>
    /// <param name="buttonValues">Collection of dropDown values to show</param>
    /// <param name="defaultValue">Show this button selected by default</param>
    /// <param name="side">Where to show dialog, if auto also could be changed depending on DropDown ArrowTarget value</param>
    /// <param name="align">Where arrow point</param>
    internal void Initialize(List<DropDownValue> buttonValues = null,
                             DropDownValue defaultValue = null,
                             DropDownSide side = DropDownSide.Right,
                             ArrowAlign align = ArrowAlign.Top)
    {
        DropDownSide = side;
        ArrowAlign = align;
        DefaultValue = defaultValue;
        // A null list becomes an empty one so subclasses can Add to it and IsAbleToShow returns
        // false.
        ButtonValues = buttonValues ?? new List<DropDownValue>();
    }

    /// <summary>
    /// Constructs new viewModel for DropDown and binds this viewModel to it
    /// </summary>
    internal DropDownButtonDialogViewModel CreateDropDownViewModel()
    {
        var vm = CreateChildViewModel<DropDownButtonDialogViewModel>();
        // The same list instance is handed to the dialog view model.
        vm.Initialize(ButtonValues, DefaultValue, DropDownSide, ArrowAlign);
        return vm;
    }
}
