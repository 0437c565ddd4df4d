// Library grade panel: the dragon's name and grade, the change-dragon button and the grade list popup.
using System;
using Garsatia.Gui;
using UnityEngine;
using UnityEngine.UI;

public class LibraryDragonGradePanelView : View<LibraryDragonGradePanelViewModel>
{
#pragma warning disable 649
    [SerializeField]
    private Button _changeDragonButton;
    [SerializeField]
    private Button _gradeListButton;
    [SerializeField]
    private LibraryGradeListPopupView _gradeListPopup;
    [SerializeField]
    private Text _dragonName;
    [SerializeField]
    private Text _level;
#pragma warning restore 649

    /// <summary>
    /// Raised on each click of the change-dragon button. The view only reports the click; the
    /// handler picks the new dragon.
    /// </summary>
    public event Action onClickChangeDragon;

    public override ViewType ViewType { get { return ViewType.ChildComponent; } }

    /// <summary>
    /// Reads and writes the label directly, so the binding below sets the shown text through this
    /// property.
    /// </summary>
    public string DragonName
    {
        get { return _dragonName.text; }
        set { _dragonName.text = value; }
    }

    public string Level
    {
        get { return _level.text; }
        set { _level.text = value; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        // The null check makes a click do nothing when nobody is subscribed, instead of throwing.
        _changeDragonButton.onClick.AddListener(() =>
        {
            if (onClickChangeDragon != null)
                onClickChangeDragon();
        });
        // The popup opens straight from the button, without going through the view model.
        _gradeListButton.onClick.AddListener(_gradeListPopup.Show);
    }

    protected override void PrepareBindings()
    {
        base.PrepareBindings();
        // These follow the view model's PropertyChanged for DragonName and Level, which it raises
        // whenever Model or GradeParamater is set.
        Bind(() => DragonName, vm => vm.DragonName);
        Bind(() => Level, vm => vm.Level);
    }
}
