/*
 * Dialog for upgrading library parameters: it connects its close, info, tab and dragon-change
 * controls to its view model, builds one book mediator per book view model, and mirrors view-model
 * values (points, prices, button states, max level, tutorial state) onto UI widgets through
 * bindings. Awake must run first so the sprite map exists before the bound UpgradeParameter setter
 * reads it. OnCreate registers listeners, calls ViewModel.ReInit, then creates the books. Both
 * level-up buttons write a quality to the view model and then start the same level-up scenario
 * with this view as its target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Garsatia.Gui;
using System.Linq;
using GameData.Definitions;
using View = Garsatia.Gui.View<DialogLibraryViewModel>;
using Garsatia.Core.Config;
using LibraryUpgradesDefinition = GameData.Definitions.LibraryUpgradesDefinition;

[MediatorUguiAttribute(.5f)]
[PlatformSpecificView(RunPlatform.All, typeof(DialogLibraryView), "DialogLibrary")]
public class DialogLibraryView : View
{

    //#####################################################
    //			serialized variables
    //#####################################################

    [SerializeField]
    private Button CloseButton;

    [SerializeField]
    private Button InfoButton;

    [SerializeField]
    private Toggle AttackTab;

    [SerializeField]
    private Toggle HpTab;

    [SerializeField]
    private GameObject _attackTabIcon;

    [SerializeField]
    private GameObject _hpTabIcon;

    [SerializeField]
    private LibraryDragonGradePanelView gradePanel;

    [SerializeField]
    private GameObject bookPanel;

    [SerializeField]
    private uGUI.ProgressBarSimple _progress;

    [SerializeField]
    private Text _progressText;

    [SerializeField]
    private Image _progressImage;

    [SerializeField]
    private Button _levelUpForGoldButton;

    [SerializeField]
    private Text _levelUpForGoldPrice;

    [SerializeField]
    private Button _levelUpForRealButton;

    [SerializeField]
    private Text _levelUpForRealPrice;

    [SerializeField]
    private GameObject _levelUpForRealPricePanel;

    [SerializeField]
    private GameObject _tutorialFreeLevelUpPanel;

    [SerializeField]
    private GameObject _blocker;

    [SerializeField]
    private List<Sprite> _progressSprites;




    //#####################################################
    //			public fields and properties
    //#####################################################

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public Toggle HpTabToggle
    {
        get { return HpTab; }
    }

    public Toggle AttackTabToggle
    {
        get { return AttackTab; }
    }

    public Button LeftBookButton
    {
        // Enumerable.Last throws on an empty list, so this works only after CreateBooksViews has
        // produced at least one book; it returns the button of the last book created.
        get { return _books.Last().UseButton; }
    }

    public Button UpgradeBtn
    {
        get { return _levelUpForRealButton; }
    }

    public GameObject ProgressBar
    {
        get { return _progress.gameObject; }
    }

    public GameObject HpTabIcon
    {
        get { return _hpTabIcon; }
    }

    public GameObject AttackTabIcon
    {
        get { return _attackTabIcon; }
    }





    //#####################################################
    //			private variables
    //#####################################################

    private List<LibraryBookMediator> _books = new List<LibraryBookMediator>();
    /// <summary>
    /// Built in Awake; keys are the attack and health parameters, values the first two entries of
    /// _progressSprites.
    /// </summary>
    private Dictionary<LibraryUpgradesDefinition.LibraryUpgradeParameter, Sprite> _progressImageByUpgradeParameter;

    private bool _tutorialFinished;
    private bool _maxLevelReached;
    private int _progressValue;
    private LibraryUpgradesDefinition.LibraryUpgradeParameter _upgradeParameter;
    private long _levelUpForGoldPriceValue;
    private long _levelUpForRealPriceValue;
    private bool _levelUpForGoldButtonEnable;
    private bool _levelUpForRealButtonEnable;




    //#####################################################
    //			private properties
    //#####################################################

    public bool TutorialFinished
    {
        get { return _tutorialFinished; }
        set
        {
            _tutorialFinished = value;
            // The free-level-up panel and the real-price panel are shown exclusively: until the
            // tutorial is finished only the free panel is visible, afterwards only the price
            // panel.
            _tutorialFreeLevelUpPanel.SetActive(!value);
            _levelUpForRealPricePanel.SetActive(value);
        }
    }

    private bool MaxLevelReached
    {
        get { return _maxLevelReached; }
        set
        {
            _maxLevelReached = value;
            // At max level the blocker is shown and the progress bar's object is disabled.
            _blocker.SetActive(value);
            ProgressBar.gameObject.SetEnabled(!value);
        }
    }


    //#####################################################
    //			public methods
    //#####################################################

    public void Awake()
    {
        // Index 0 supplies the attack sprite and index 1 the health sprite, so the serialized list
        // needs at least two entries or this throws.
        _progressImageByUpgradeParameter = new Dictionary<LibraryUpgradesDefinition.LibraryUpgradeParameter, Sprite>
        {
            { LibraryUpgradesDefinition.LibraryUpgradeParameter.LibraryUpgradeAttack, _progressSprites[0] },
            { LibraryUpgradesDefinition.LibraryUpgradeParameter.LibraryUpgradeHealth, _progressSprites[1] }
        };
    }


    public override void OnCreate()
    {
        base.OnCreate();
        CloseButton.onClick.AddListener(Close);
        InfoButton.onClick.AddListener(OnClickInfo);

        // A toggle also fires with false when it is switched off, so only the toggle turning on
        // updates the parameter; a switch between tabs therefore sets it once.
        AttackTab.onValueChanged.AddListener(delegate(bool isOn) {
            if (isOn) OnClickTab(LibraryUpgradesDefinition.LibraryUpgradeParameter.LibraryUpgradeAttack);
        });
        HpTab.onValueChanged.AddListener(delegate (bool isOn) {
            if (isOn) OnClickTab(LibraryUpgradesDefinition.LibraryUpgradeParameter.LibraryUpgradeHealth);
        });
        gradePanel.onClickChangeDragon += OnClickChandeDragon;

        ViewModel.ReInit();

        _levelUpForGoldButton.onClick.AddListener(OnlevelUpForGoldButton);
        _levelUpForRealButton.onClick.AddListener(OnlevelUpForRealButton);

        // Books are created last, after the listeners and ReInit; LeftBookButton relies on this
        // list being filled.
        CreateBooksViews();
        
    }

    private void OnlevelUpForGoldButton()
    {
        // The gold and real-currency buttons differ only in the quality written here before the
        // shared level-up scenario starts.
        ViewModel.Quality = LibraryUpgradesDefinition.LibraryUpgradeQuality.Simple;
        RunLevelUpScenario();
    }

    private void OnlevelUpForRealButton()
    {
        ViewModel.Quality = LibraryUpgradesDefinition.LibraryUpgradeQuality.Splendid;
        RunLevelUpScenario();
    }

    private void OnClickInfo()
    {
        // The info dialog receives the description locale first and the title locale second.
        this.Use<IGuiManager>().CreateView<DialogHelperInfoMediator>().Init(ViewModel.InfoDescriptionLocale, ViewModel.InfoTitleLocale);
    }

    private void OnClickTab(LibraryUpgradesDefinition.LibraryUpgradeParameter tab)
    {
        ViewModel.GradeParameter = tab;
    }

    private void OnClickChandeDragon()
    {
        // The dragon selection scenario runs with a view model produced by this dialog's view
        // model.
        var selectDragonVM = ViewModel.CreateLibrarySelectDragonScenarioVm();
        var scenario = this.Use<IGuiManager>().CreateView<LibrarySelectDragonScenario>(viewModel: selectDragonVM);
        this.Use<IScenarioService>().StartScenario(scenario);
    }

    public void RunLevelUpScenario()
    {
        var scenario = this.Use<IGuiManager>().CreateView<DialogLibraryLevelUpScenario>();
        // The scenario gets this view as its target before it is started.
        scenario.TargetView = this;
        this.Use<IScenarioService>().StartScenario(scenario);
    }

    private void CreateBooksViews()
    {
        // Clearing first means the list holds only mediators from this call; each book view model
        // yields one mediator created under bookPanel.
        _books.Clear();
        var booksVm = ViewModel.CreateBooksViewModels();
        booksVm.ForEach(vm =>
        {
            _books.Add(this.Use<IGuiManager>().CreateView<LibraryBookMediator>(bookPanel, viewModel: vm));
        });
    }

    public int Progress
    {
        get { return _progressValue; }
        set
        {
            // The assigned value is only stored; the label and bar are taken from the view model's
            // points instead.
            _progressValue = value;
            // With PointsNeeded at zero the update is skipped, which avoids a division by zero.
            // Example: 30 reached of 120 needed shows "30/120" and sets the bar to 0.25.
            if (ViewModel.PointsNeeded != 0)
            {
                _progressText.text = ViewModel.PointsReached + "/" + ViewModel.PointsNeeded;
                _progress.Progress = ViewModel.PointsReached / (float)ViewModel.PointsNeeded;
            }
        }
    }

    public LibraryUpgradesDefinition.LibraryUpgradeParameter UpgradeParameter
    {
        get { return _upgradeParameter; }
        set
        {
            _upgradeParameter = value;
            // The dictionary lookup throws for any parameter other than attack or health, and
            // before Awake has built the map.
            _progressImage.sprite = _progressImageByUpgradeParameter[value];
        }
    }

    public long LevelUpForGoldPrice
    {
        get { return _levelUpForGoldPriceValue; }
        set
        {
            _levelUpForGoldPriceValue = value;
            // The raw value is kept for the getter while the label shows it formatted by
            // ToolHelper.StringifyValue.
            _levelUpForGoldPrice.text = ToolHelper.StringifyValue(value);
        }
    }

    public long LevelUpForRealPrice
    {
        get { return _levelUpForRealPriceValue; }
        set
        {
            _levelUpForRealPriceValue = value;
            // Same pattern as the gold price: raw value stored, formatted text shown.
            _levelUpForRealPrice.text = ToolHelper.StringifyValue(value);
        }
    }

    public bool LevelUpForGoldButtonEnable
    {
        get { return _levelUpForGoldButtonEnable; }
        set
        {
            _levelUpForGoldButtonEnable = value;
            // The flag is applied to the button's whole GameObject, not to the button component
            // alone.
            _levelUpForGoldButton.gameObject.SetEnabled(value);
        }
    }

    public bool LevelUpForRealButtonEnable
    {
        get { return _levelUpForRealButtonEnable; }
        set
        {
            _levelUpForRealButtonEnable = value;
            _levelUpForRealButton.gameObject.SetEnabled(value);
        }
    }

    public bool ProgressEnabled
    {
        set
        {
            ProgressBar.gameObject.SetEnabled(!value);
        }
    }

    protected override void PrepareBindings()
    {
        // Progress is bound to both point properties so that a change in either one reruns its
        // setter, which reads both values.
        Bind(() => Progress, vm => vm.PointsNeeded);
        Bind(() => Progress, vm => vm.PointsReached);
        Bind(() => LevelUpForGoldPrice, vm => vm.LevelUpForGoldPrice);
        Bind(() => LevelUpForRealPrice, vm => vm.LevelUpForRealPrice);
        Bind(() => LevelUpForGoldButtonEnable, vm => vm.LevelUpForGoldButtonEnable);
        Bind(() => LevelUpForRealButtonEnable, vm => vm.LevelUpForRealButtonEnable);
        // Switching tabs changes GradeParameter, and this binding then swaps the progress sprite.
        Bind(() => UpgradeParameter, vm => vm.GradeParameter);
        Bind(() => MaxLevelReached, vm => vm.IsMaxLevelReached);
        // Drives which of the free-level-up and price panels is visible.
        Bind(() => TutorialFinished, vm => vm.TutorialFinished);
    }
}
