/*
 * Holds the dragon list as ordered IDs split into spreads of 18 (nine per page) and tracks which
 * spread is open. The list comes from owned dragons or from all definitions, narrowed by the
 * element filter and sorted by definition weight. It is rebuilt when the filter or the
 * show-only-existing setting changes, which resets the index and announces
 * FilteredDragonsViewSpreads. Navigation methods only change CurrentPageIndex, whose setter
 * re-announces the list-button flags, and the mediator then reads page data for that index.
 * Construction logs an open event, publishes a book-opened event and clears the new-tokens
 * counter, deferring the clear while shared event processing runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Events;
using Assets.Scripts.GameData.ViewModels;
using UnityEngine;

/// <summary>
/// ViewModel for DialogDragonToken
/// </summary>

public class DialogDragonTokenViewModel : ViewModelBase
{
    /// <summary>
    /// PlayerPrefs key for ShowOnlyExistDragons, stored as 1 or 0 and read as false when absent.
    /// </summary>
    private const string SHOW_ONLY_EXIST_DRAGONS_PLAYER_KEY = "_showOnlyExistDragonsKey";

    public int ElementsOnPage
    {
        get { return 9; }
    }

    /// <summary>
    /// ElementsOnPage (9) and GenerateSpreadViewModel's elementsOnPage both equal half of this, so
    /// the three must stay consistent.
    /// </summary>
    public const int ELEMENTS_ON_SPREAD = 18;

    public List<SpreadViewModel> FilteredDragonsViewSpreads;

    public DialogDragonTokenViewModel(IServiceContainer services, IViewModelFactory factory)
        : base(services, factory)
    {
        UserEventLog.LogEvent(UserEventType.Book, 1, "open");
        UpdateViewSpreads();
        // The spreads must be built before OpenOnFistExistDragon scans them.
        OpenOnFistExistDragon();

        Use<IEventDispatcher>().Publish(new DragonBookOpenedEvent());

        // While shared processing runs, the counter clear waits for OnEventProcessingComplete; the
        // handler unsubscribes itself, so it runs once.
        if (Use<ISharedController>().Executing)
        {
            Use<ISharedController>().OnEventProcessingComplete += OnOnEventProcessingComplete;
        }
        else
        {
            SharedLogicCommands.ClearNewTokensCounter();
        }
    }

    private void OnOnEventProcessingComplete(string s, Dictionary<string, object> dictionary)
    {
        Use<ISharedController>().OnEventProcessingComplete -= OnOnEventProcessingComplete;
        SharedLogicCommands.ClearNewTokensCounter();
    }

    public int DragonFilter { get; private set; }

    public bool ShowOnlyExistDragons
    {
        get { return PlayerPrefs.GetInt(SHOW_ONLY_EXIST_DRAGONS_PLAYER_KEY, 0) == 1; }
        set
        {
            PlayerPrefs.SetInt(SHOW_ONLY_EXIST_DRAGONS_PLAYER_KEY, value ? 1 : 0);
            // Rebuilds the spreads (resetting the index to 0) and announces
            // FilteredDragonsViewSpreads, which makes the mediator turn to the first spread.
            UpdateViewSpreadsCallBinding();
            PropertyChanged(() => ShowOnlyExistDragons);
        }
    }

    public void SetFilter(int elementFilter)
    {
        // Setting the same filter again does nothing, so there is no rebuild and no notification.
        if (DragonFilter != elementFilter)
        {
            DragonFilter = elementFilter;
            
            UpdateViewSpreads();
            // After the rebuild resets to index 0, this moves to the first spread containing an ID
            // from the owned list for filter 0, before listeners are notified.
            OpenOnFistExistDragon();


            PropertyChanged(() => FilteredDragonsViewSpreads);
        }
    }

    public bool ShowLeftListButton
    {
        get { return CurrentPageIndex > 0; }
    }

    public bool ShowRightListButton
    {
        // Example with 3 spreads: index 1 gives 3 > 2, so the button shows; index 2 gives 3 > 3,
        // so it hides.
        get { return FilteredDragonsViewSpreads.Count > CurrentPageIndex + 1; }
    }

    public string CurrentPageIndexTextLabel
    {
        get { return string.Format("{0}/{1}", CurrentPageIndex + 1, AllPages); }
    }

    public ElementsTableDefinition ElementsFilter { get { return Use<IDataCenter>().Definitions.ElementsTable; } }

    /// <summary>
    /// Valid even for an empty list, because UpdateViewSpreads always creates at least one spread.
    /// </summary>
    public SpreadViewModel CurrentPageModel { get { return FilteredDragonsViewSpreads[CurrentPageIndex]; } }
    private int currentPageIndex;

    private int CurrentPageIndex
    {
        get { return currentPageIndex; }
        set
        {
            // Every index change re-announces both button flags, so the buttons follow navigation
            // without extra calls.
            currentPageIndex = value;
            PropertyChanged(() => ShowLeftListButton);
            PropertyChanged(() => ShowRightListButton);
        }
    }

    private int AllPages
    {
        get
        {
            // Gives the same count as UpdateViewSpreads: 18 IDs give 17/18+1 = 1, 19 IDs give
            // 18/18+1 = 2, and 0 IDs give Abs(-1)/18+1 = 1.
            return (Mathf.Abs(DragonsIDFiltered.Count - 1) / ELEMENTS_ON_SPREAD) + 1;
        }
    }

    public List<string> DragonsIDFiltered { get; private set; }

    public bool TryFlip(bool listDirection)
    {
        // Forward is allowed below the last spread and backward above 0; the index moves by
        // exactly one and only when the result is true.
        var isListed = listDirection ? CurrentPageIndex < FilteredDragonsViewSpreads.Count - 1 : CurrentPageIndex > 0;
        if (isListed)
            CurrentPageIndex += listDirection ? 1 : -1;
        return isListed;
    }

    public void OpenPageOnDragonID(string dragonID)
    {
        // The scan never stops early, so if an ID appears in several spreads the last one wins; if
        // it is absent, the index stays unchanged.
        for (int i = 0; i < FilteredDragonsViewSpreads.Count; i++)
        {
            var spread = FilteredDragonsViewSpreads[i];
            foreach (var id in spread.leftPageData)
            {
                if (id == dragonID)
                    CurrentPageIndex = i;
            }
            foreach (var id in spread.rightPageData)
            {
                if (id == dragonID)
                    CurrentPageIndex = i;
            }
        }
    }

    public List<string> GetfilteredDragonsViewSpreads(bool isRightPage)
    {
        return isRightPage
            ? FilteredDragonsViewSpreads[CurrentPageIndex].rightPageData
            : FilteredDragonsViewSpreads[CurrentPageIndex].leftPageData;
    }

    public void OpenOnFistExistDragon()
    {
        var dragonId = Helper.GetDragonsFilteredList(Use<IDataCenter>().GameObjectsProxy.Dragons, 0);
        var notFound = true;
        // The outer loop stops after the first spread that has any match; if no spread matches,
        // the index keeps the value set before the call.
        for (int i = 0; i < FilteredDragonsViewSpreads.Count; i++)
        {
            if (!notFound)
                break;
            var spread = FilteredDragonsViewSpreads[i];
            foreach (var id in spread.leftPageData)
            {
                if (dragonId.Contains(id))
                {
                    notFound = false;
                    CurrentPageIndex = i;
                    break;
                }
            }
            foreach (var id in spread.rightPageData)
            {
                if (dragonId.Contains(id))
                {
                    notFound = false;
                    CurrentPageIndex = i;
                    break;
                }
            }
        }
    }

    public void ShowDragonTokenInfoMediator(string dragonID, BookMediator book, DialogDragonTokenMediator currentMediator)
    {
        // Passes the whole filtered ID list so the info dialog can step through it in the same
        // sorted order.
        Use<IGuiManager>().ShowDialog<DialogDragonTokenInfoMediator>().Init(dragonID, DragonsIDFiltered, book, currentMediator);
    }

    public void SelectDragon(string dragonID)
    {
        Use<IEventDispatcher>().Publish(new DragonListPageContentPopupClicked(dragonID));
    }

    public DragonListPageContent CreatePageContent(GameObject parent, GameObject prefab, List<string> dragonsID, bool isLeftPage)
    {
        var go = Use<IGuiManager>().CreateView<DragonListPageContent>(parent, prefab);
        // Each page view is set up with ElementsOnPage slots before it receives its IDs.
        go.Init(ElementsOnPage);
        go.SetView(dragonsID, isLeftPage);
        return go;
    }

    private void UpdateViewSpreads()
    {
        // When the setting is on, the list comes from owned dragons; otherwise it comes from all
        // definitions for the filter, mapped to TypeId.
        if (ShowOnlyExistDragons)
            DragonsIDFiltered = Helper.GetDragonsFilteredList(Use<IDataCenter>().GameObjectsProxy.Dragons, DragonFilter);
        else
            DragonsIDFiltered = Helper.GetDragonDatasListFromDefinitions(DragonFilter).Select(x => x.TypeId).ToList();

        // The sort is ascending by definition weight. Every ID must have a definition in
        // Definitions.Dragons, because the comparer reads Weight from the Find result.
        DragonsIDFiltered.Sort(SortDragonByWeight);

        // Spread count: 36 IDs give 2+0 = 2, 37 give 2+1 = 3, and 0 give 0+1 = 1, an empty spread,
        // so index 0 is always valid.
        var countSpread = DragonsIDFiltered.Count/ELEMENTS_ON_SPREAD +
                          (DragonsIDFiltered.Count%ELEMENTS_ON_SPREAD == 0 && DragonsIDFiltered.Count != 0 ? 0 : 1);
        
        var spreadsViewModel = new List<SpreadViewModel>();
        for (int i = 0; i < countSpread; i++)
        {
            var startValue = i*ELEMENTS_ON_SPREAD;
            // The last spread takes the remainder; with 37 IDs, i = 2 starts at 36 and takes
            // Min(18, 1) = 1.
            var valueInPage = Mathf.Min(ELEMENTS_ON_SPREAD, DragonsIDFiltered.Count - startValue);
            var viewModel = GenerateSpreadViewModel(DragonsIDFiltered.GetRange(startValue, valueInPage));
            spreadsViewModel.Add(viewModel);
        }
        FilteredDragonsViewSpreads = spreadsViewModel;
        // Every rebuild resets the index to the first spread.
        CurrentPageIndex = 0;
    }

    private int SortDragonByWeight(string id1, string id2)
    {
        var definitionFirst = Use<IDataCenter>().Definitions.Dragons.Find(x => x.TypeId == id1);
        var definitionSecond = Use<IDataCenter>().Definitions.Dragons.Find(x => x.TypeId == id2);
        return definitionFirst.Weight.CompareTo(definitionSecond.Weight);
    }

    private void UpdateViewSpreadsCallBinding()
    {
        UpdateViewSpreads();
        PropertyChanged(() => FilteredDragonsViewSpreads);
    }

    private SpreadViewModel GenerateSpreadViewModel(List<string> dragonsID)
    {
        const int elementsOnPage = ELEMENTS_ON_SPREAD / 2;
        var spreadViewModel = new SpreadViewModel();
        for (int i = 0; i < dragonsID.Count; i++)
        {
            // The first nine IDs go to the left page and the rest to the right; for example, 12
            // IDs give 9 left and 3 right.
            if (i < elementsOnPage)
                spreadViewModel.leftPageData.Add(dragonsID[i]); 
            else
                spreadViewModel.rightPageData.Add(dragonsID[i]);
        }
        
        return spreadViewModel;
    }
}
