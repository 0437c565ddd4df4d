/*
 * Sets up the dragon selection dialog used when opening the library. It creates a child selection
 * view model with a localized title and info, a filter built from the library's minimum level, and
 * the library sort order. The nested filter rates each dragon's availability and narrows the
 * candidates to dragons that still have an upgrade left to make.
 */
using System.Linq;
using GameData.Definitions;
using LibraryUpgrades.Models;
using UnityEngine;

public class LibraryOpenDialogScenarioViewModel : ViewModelBase
{
    private const string DragonSelectionHeaderLocale = "library_dragon_selection_title";
    private const string DragonSelectionInfoLocale = "library_dragon_selection_info";
    private const bool CanBuyDragons = false;

    public LibraryOpenDialogScenarioViewModel(IServiceContainer container, IViewModelFactory factory)
        : base(container, factory)
    {
    }

    /// <summary>
    /// This is always false, since it returns the CanBuyDragons constant.
    /// </summary>
    public bool DragonsBoughtAllowed { get { return CanBuyDragons; } }

    public string Title { get { return Use<ILocale>().Get(DragonSelectionHeaderLocale); } }
    
    public string Info { get { return Use<ILocale>().Get(DragonSelectionInfoLocale); } }

    public int MinLevelAvailable { get { return Use<IDataCenter>().Definitions.LibraryUpgrades.LibraryOptions.MinLevel; } }


    public ViewModelBase CreateDragonSelectionVm()
    {
        var filter = new DragonSelectionFilter{
            Level = MinLevelAvailable
        };
        var dragonSelectionFilter = new LibraryDragonFilter(filter);
        var vm = CreateChildViewModel<DialogDragonSelectionViewModel>();
        vm.Init(Title, Info, dragonSelectionFilter, true, sort: DragonElementSortingHelper.LibraryDragonSort);
        return vm;
    }

    public class LibraryDragonFilter : IDragonSelectionFilter
    {
        public DragonSelectionFilter DragonSelectionFilter;
        public LibraryDragonFilter(DragonSelectionFilter filter)
        {
            DragonSelectionFilter = filter;
        }

        public DragonAvailability CheckDragon(DragonObjectModel dragon)
        {
            var def = dragon.Definition;

            // Checks run in order and the first match wins: storage, then any other activity, then
            // level. With a minimum of 10, an idle dragon at level 8 gets Level and one at level
            // 12 gets Available.
            switch (dragon.ActivityType)
            {
                case DragonObjectModel.Activity.Storage:
                    return DragonAvailability.Storage;
            }
            if(dragon.ActivityType != DragonObjectModel.Activity.Storage && dragon.ActivityType != null)
                return DragonAvailability.Activity;

            // A null filter level skips the level check entirely.
            if(DragonSelectionFilter.Level != null && DragonSelectionFilter.Level.Value > dragon.Level)
                return DragonAvailability.Level;

            return DragonAvailability.Available;
        }

        public DragonObjectModel[] GetSuitableDragons(DragonObjectModel[] filteredDragons)
        {
            // Keeps dragons that have at least one library upgrade not yet at max level. A dragon
            // with no upgrade entries is dropped, because Any is false on an empty set.
            return filteredDragons.Where(model => model.LibraryUpgrades.Any(param => param.Value.IsMaxLevelReached == false)).ToArray();
        }
    }
}
