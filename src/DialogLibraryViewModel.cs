/*
 * Drives a library dialog for one dragon and one upgrade parameter. Setting DragonModel or
 * GradeParameter re-runs ReInit, which does nothing until child view models exist. Once they do,
 * it pushes the dragon and parameter into the grade panel, raises change notifications for the
 * book and level-up values, rebinds to the data model and reinitialises two event panels. Level-up
 * values are read through the dragon's upgrade entry for the current parameter and that entry's
 * next level definition. Checking and rolling an upgrade go through shared logic services with the
 * dragon id, the parameter and a quality.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Gui.Dialog.Library;
using Common.Models;
using GameData.Definitions;
using GameData.Definitions.EventManager;
using LibraryUpgrades.Models;
using LibraryUpgrades.SharedLogic;
using Parsing;
using Tools;
using UnityEngine;
using LibraryUpgradesDefinition = GameData.Definitions.LibraryUpgradesDefinition;

public class DialogLibraryViewModel : ViewModelBase
{
    private DragonObjectModel _model;
    /// <summary>
    /// Current upgrade parameter; every grade panel value reads the dragon's LibraryUpgrades entry
    /// under this key.
    /// </summary>
    private LibraryUpgradesDefinition.LibraryUpgradeParameter _gradeParamater;

    public DialogLibraryViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }

    public DragonObjectModel DragonModel
    {
        get { return _model; }
        // Re-runs ReInit, so once children exist, GradeParameter must already be a key in the new
        // model's LibraryUpgrades, because BindToModel indexes it.
        set
        {
            _model = value;
            ReInit();
        }
    }

    public bool TutorialFinished
    {
        get { return Use<IDataCenter>().Library.TutorialProgress == TutorialState.Finished; }
    }

    public LibraryUpgradesDefinition.LibraryUpgradeParameter GradeParameter
    {
        get { return _gradeParamater; }
        set
        {
            _gradeParamater = value;
            ReInit();
            // Published after ReInit, so subscribers see this view model already rebound to the
            // new parameter.
            Use<IEventDispatcher>().Publish(new LibraryGradeParameterChangedEvent());
        }
    }

    public LibraryUpgradesDefinition.LibraryUpgradeQuality Quality { get; set; }

    public void ReInit()
    {
        // The early return lets the setters run before the panels are attached; the First and
        // index lookups below would throw on an empty child list.
        bool isEmpty = !Children.Any();
        if (isEmpty)
        {
            return;
        }

        PropertyChanged(() => TutorialFinished);
        ReInitGragePanel();
        ReInitBookPanel();
        BindToModel();
        ReInitEventPanels();
    }

    public void ReInitEventPanels()
    {
        // Needs at least two LibraryEventPanelVM children: the first found gets Simple quality and
        // the second gets Splendid.
        var vms = Children.OfType<LibraryEventPanelVM>().ToList();

        vms[0].Init(_gradeParamater, LibraryUpgradesDefinition.LibraryUpgradeQuality.Simple, LibraryUpgrade.NextLevel);
        vms[1].Init(_gradeParamater, LibraryUpgradesDefinition.LibraryUpgradeQuality.Splendid,
            LibraryUpgrade.NextLevel);
    }

    public void BindToModel()
    {
        // Dropping earlier bindings keeps repeated ReInit calls from stacking handlers on old
        // models or parameters.
        Binder.Release();

        Binder.BindProperty(Use<IDataCenter>().Library, p => p.TutorialProgress,
            (oldVal, newVal) => PropertyChanged(() => TutorialFinished));


        // Only a change under the key equal to the current parameter refreshes PointsReached;
        // changes to other keys are ignored.
        Binder.BindDictionary(DragonModel, p => p.LibraryUpgrades,
            (@event, key, item) =>
            {
                if (key == _gradeParamater)
                {
                    PropertyChanged(() => PointsReached);
                }
            });
        // A WisdomPoints change affects both button states, both prices and the max-level flag, so
        // all five are re-notified.
        Binder.BindProperty(DragonModel.LibraryUpgrades[GradeParameter], u => u.WisdomPoints, (value, newValue) =>
        {
            PropertyChanged(() => LevelUpForGoldButtonEnable);
            PropertyChanged(() => LevelUpForRealButtonEnable);
            PropertyChanged(() => LevelUpForRealPrice);
            PropertyChanged(() => LevelUpForGoldPrice);
            PropertyChanged(() => IsMaxLevelReached);
        });
    }

    /// <summary>
    /// Checks the quality passed in, not the stored Quality, and returns the ErrorCode from
    /// CanRollUpgrade.
    /// </summary>
    public ErrorCode DefineUpgradeState(LibraryUpgradesDefinition.LibraryUpgradeQuality quality)
    {
        return Use<LibrarySharedLogicQueries>()
            .CanRollUpgrade(new RollUpgradeArguments
            {
                DragonId = DragonModel.DragonId,
                Parameter = GradeParameter,
                Quality = quality
            });
    }

    /// <summary>
    /// Always preset to Simple quality whatever Quality holds, and unlike CreateDialogGrageResultVm
    /// it does not add this view model to the result's Parents.
    /// </summary>
    public DialogGradeResultViewModel CreateDialogGrageForGoldVm()
    {
        var vm = CreateChildViewModel<DialogGradeResultViewModel>();
        vm.GradeParamater = GradeParameter;
        vm.Model = DragonModel;
        vm.Quality = LibraryUpgradesDefinition.LibraryUpgradeQuality.Simple;
        return vm;
    }

    /// <summary>
    /// Uses the stored Quality and registers this view model as a parent of the result.
    /// </summary>
    public DialogGradeResultViewModel CreateDialogGrageResultVm()
    {
        var vm = CreateChildViewModel<DialogGradeResultViewModel>();
        vm.GradeParamater = GradeParameter;
        vm.Model = DragonModel;
        vm.Quality = Quality;
        vm.Parents.Add(this);
        return vm;
    }

    /// <summary>
    /// Sends the stored Quality, so Quality must be set before calling.
    /// </summary>
    public void Upgrade()
    {
        Use<ILibrarySharedLogicCommands>()
            .RollUpgrade(new RollUpgradeArguments
            {
                DragonId = DragonModel.DragonId,
                Parameter = GradeParameter,
                Quality = Quality
            });
    }

    public ViewModelBase CreateLibrarySelectDragonScenarioVm()
    {
        var vm = CreateChildViewModel<LibrarySelectDragonScenarioViewModel>();
        vm.DialogLibraryVm = this;
        return vm;
    }

    private void ReInitGragePanel()
    {
        // First throws if no LibraryDragonGradePanelViewModel child exists; ReInit's empty check
        // only guards against having no children at all.
        var panel = Children.OfType<LibraryDragonGradePanelViewModel>().First();
        panel.Model = DragonModel;
        panel.GradeParamater = GradeParameter;
    }

    public List<LibraryBookViewModel> CreateBooksViewModels()
    {
        var list = new List<LibraryBookViewModel>();

        // Sorted by WisdomPoints descending, so the book that gives the most points comes first in
        // the returned list.
        var wisdomBooks =
            Use<IDataCenter>().Definitions.LibraryUpgrades.Books.Values.OrderByDescending(b => b.WisdomPoints)
                .ToList();

        foreach (var book in wisdomBooks)
        {
            var vm = CreateChildViewModel<LibraryBookViewModel>();
            // Linked both as parent and as child, so ReInitBookPanel's Children lookup finds it
            // later.
            vm.AddParent(this);
            AddChild(vm);
            vm.Type = book.BookType;
            vm.Points = "+" + book.WisdomPoints;

            vm.GameCurrency = book.Cost;

            var cost = book.Cost.Get("real_balance");
            if (cost > 0)
            {
                vm.Price = (int) cost;
                vm.PriceType = LibraryBookViewModel.PriceTypeEnum.Real;
            }

            // Runs after the real check, so gold wins when both are positive: real 5 and game 200
            // give Price 200 with PriceType Gold. If neither is positive, Price and PriceType are
            // not set here.
            var gold = book.Cost.Get("game_balance");
            if (gold > 0)
            {
                vm.Price = (int) gold;
                vm.PriceType = LibraryBookViewModel.PriceTypeEnum.Gold;
            }

            vm.BindToModel();
            list.Add(vm);
        }

        return list;
    }

    private EventDefinition LibraryEventDefinition
    {
        get { return Use<IActiveEventsHolder>().GetActiveEvent(EventTypes.library_boost); }
    }

    // Grade panel
    public int PointsReached
    {
        get { return DragonModel.LibraryUpgrades[GradeParameter].WisdomPoints; }
    }

    public int PointsNeeded
    {
        get { return NextLevelDef.WisdomPointsCost; }
    }

    /// <summary>
    /// Follows the stored Quality, whereas the real and gold variants below are fixed to Splendid
    /// and Simple.
    /// </summary>
    public GameCurrency LevelUpCurrency
    {
        get { return NextLevelDef.Qualities[Quality].Cost; }
    }

    public GameCurrency LevelUpForRealGameCurrency
    {
        get { return NextLevelDef.Qualities[LibraryUpgradesDefinition.LibraryUpgradeQuality.Splendid].Cost; }
    }

    public long LevelUpForGoldPrice
    {
        get { return NextLevelDef.Qualities[LibraryUpgradesDefinition.LibraryUpgradeQuality.Simple].Cost.GameBalance; }
    }

    public long LevelUpForRealPrice
    {
        get { return NextLevelDef.Qualities[LibraryUpgradesDefinition.LibraryUpgradeQuality.Splendid].Cost.RealBalance; }
    }

    /// <summary>
    /// Both buttons share one rule from IsEnabledLevelUpButtons, so they always agree.
    /// </summary>
    public bool LevelUpForGoldButtonEnable
    {
        get { return IsEnabledLevelUpButtons(); }
    }

    public bool LevelUpForRealButtonEnable
    {
        get { return IsEnabledLevelUpButtons(); }
    }

    private LibraryUpgrade LibraryUpgrade
    {
        get { return DragonModel.LibraryUpgrades[GradeParameter]; }
    }

    public bool IsMaxLevelReached
    {
        get { return LibraryUpgrade.IsMaxLevelReached; }
    }

    public LibraryUpgradesDefinition.LibraryUpgradeLevelDefinition NextLevelDef
    {
        get { return LibraryUpgrade.NextLevelDef; }
    }

    public bool EventVisible
    {
        get { return Use<IActiveEventsHolder>().GetActiveEvent(EventTypes.library_boost) != null; }
    }

    public string EventDuration
    {
        get
        {
            // Each read of LibraryEventDefinition queries the events holder again. An empty string
            // is returned when no library_boost event is active or the event has no
            // ActiveLifetime.
            if (LibraryEventDefinition == null || LibraryEventDefinition.ActiveLifetime == null)
            {
                return string.Empty;
            }

            return ToolHelper.StringifyTime(LibraryEventDefinition.ActiveLifetime.Duration);
        }
    }

    // Info panel
    public string InfoTitleLocale
    {
        get { return "helper_library_title"; }
    }

    public string InfoDescriptionLocale
    {
        get { return "helper_library_description"; }
    }

    private void ReInitBookPanel()
    {
        PropertyChanged(() => PointsNeeded);
        PropertyChanged(() => PointsReached);
        PropertyChanged(() => LevelUpForGoldPrice);
        PropertyChanged(() => LevelUpForRealPrice);
        PropertyChanged(() => LevelUpForGoldButtonEnable);
        PropertyChanged(() => LevelUpForRealButtonEnable);
        PropertyChanged(() => IsMaxLevelReached);
        PropertyChanged(() => GradeParameter);

        // Each book child also raises its own state change, so the books follow the new parameter.
        Children.OfType<LibraryBookViewModel>().ForEach(vm => { vm.EnableStatePropertyChange(); });
    }

    /// <summary>
    /// At max level this returns false before NextLevelDef is read, because &amp;&amp; stops at the
    /// first false operand.
    /// </summary>
    public bool IsEnabledLevelUpButtons()
    {
        // Points must reach the cost. With a cost of 100, 100 or 101 points
        // enables the buttons and 99 does not.
        return !IsMaxLevelReached &&
               DragonModel.LibraryUpgrades[GradeParameter].WisdomPoints >= NextLevelDef.WisdomPointsCost;
    }
}
