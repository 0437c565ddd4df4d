// Library grade list row: the level, its upgrade value and whether the dragon has reached it.
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;
using UnityEngine.UI;

[PlatformSpecificView(RunPlatform.All, typeof(LibraryDragonGradeItemView), "LibraryDragonGradeItem")]
public class LibraryDragonGradeItemView : View<LibraryDragonGradeItemViewModel>
{
#pragma warning disable 649
    [SerializeField]
    private Text _levelText;
    [SerializeField]
    private Text _valueText;
    [SerializeField]
    private GameObject _reachedMark;
#pragma warning restore 649

    public override ViewType ViewType { get { return ViewType.ChildComponent; } }

    /// <summary>
    /// Fills the row once, when it is created. Nothing is bound, so later changes to the view model
    /// are not shown.
    /// </summary>
    public override void OnCreate()
    {
        base.OnCreate();
        _levelText.text = ViewModel.Level.ToString();
        // An UpgradeValue of 5 shows as "+5".
        _valueText.text = "+" + ViewModel.LevelDef.UpgradeValue;
        // The mark is visible only while IsReached is true.
        _reachedMark.SetActive(ViewModel.IsReached);
    }
}
