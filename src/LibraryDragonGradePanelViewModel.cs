// Library grade panel view model: the chosen dragon and parameter, handed on to the grade list popup.
using System.Linq;
using GameData.Definitions.LibraryUpgradesDefinition;

public class LibraryDragonGradePanelViewModel : ViewModelBase
{
    private DragonObjectModel _model;
    private LibraryUpgradeParameter _gradeParamater;

    public LibraryDragonGradePanelViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }

    public DragonObjectModel Model
    {
        get { return _model; }
        // Every LibraryGradeListPopupViewModel child gets the same dragon, so the popup's grade
        // list matches the panel. Both shown strings are then announced, because each depends on
        // the model.
        set
        {
            _model = value;
            foreach (var popup in Children.OfType<LibraryGradeListPopupViewModel>())
                popup.Model = value;
            PropertyChanged(() => DragonName);
            PropertyChanged(() => Level);
        }
    }

    public LibraryUpgradeParameter GradeParamater
    {
        get { return _gradeParamater; }
        // Passed on to the popup children the same way. Only Level is announced, since the name
        // does not depend on the parameter.
        set
        {
            _gradeParamater = value;
            foreach (var popup in Children.OfType<LibraryGradeListPopupViewModel>())
                popup.GradeParamater = value;
            PropertyChanged(() => Level);
        }
    }

    public string DragonName
    {
        // With no model set, the name is empty rather than null.
        get { return _model == null ? string.Empty : _model.Name; }
    }

    public string Level
    {
        // Level is the dragon's LibraryUpgrades entry for the current parameter. It is empty while
        // no model is set.
        get { return _model == null ? string.Empty : _model.LibraryUpgrades[_gradeParamater].Level.ToString(); }
    }
}
