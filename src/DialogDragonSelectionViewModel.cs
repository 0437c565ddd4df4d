/*
 * Dialog for choosing a dragon. Init lets the given filter pick suitable dragons from the models
 * pool and stores the texts, buy option and cost. RecalculateDragons then builds FilteredDragons
 * for the selected tab, which is an element bitmask where 0 means all, optionally sorts it, and
 * raises notifications. Setting SelectedTab rebuilds the list. Bindings stay disabled from
 * construction until Init finishes and NotifyInitialPropertyChanged enables them. When the list is
 * empty, NoDragonsMessage and ShowBuyButton decide what the dialog offers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Models;
using Scripts.Gui.Dialog.Wrappers;
using Scripts.Common.Helpers;

public sealed class DialogDragonSelectionViewModel : ViewModelBase
{
    private int _selectedTab;
    private DragonObjectModel[] _allDragons;
    private Func<IDragonElementData, IDragonElementData, int> _sortingFunc;
    private bool _buyAvailable;
    private string _perkType;
    private Common.Models.GameCurrency _buyDragonCost;

    public DialogDragonSelectionViewModel(Container container, IViewModelFactory factory) : base(container, factory)
    {
        // Bindings must not refresh before Init fills the data. _allDragons is null until Init, so
        // setting SelectedTab earlier would make RecalculateDragons iterate a null array and
        // throw.
        CanRefreshBindings = false;
        FilteredDragons = new List<IDragonElementData>();
    }

    internal bool HasDragons
    {
        get { return FilteredDragons.Any(); }
    }

    internal string BuyButtonText
    {
        get { return this.Use<ILocale>().Get("go_to"); }
    }

    internal string NoDragonsMessage
    {
        get { return GetNoDragonsMessage(); }
    }

    internal string HeaderText { get; set; }

    internal string InfoText { get; set; }

    internal List<IDragonElementData> FilteredDragons { get; set; }

    internal IDragonElementData SelectedDragon { get; set; }

    public IDragonSelectionFilter CurrentFilter { get; set; }

    /// <summary>
    /// A missing cost reads as 0 here.
    /// </summary>
    internal long BuyDragonRealBalanceCost { get { return _buyDragonCost == null ? 0 : _buyDragonCost.RealBalance; } }

    internal Common.Models.GameCurrency BuyDragonCost
    {
        get { return _buyDragonCost; }
    }

    internal bool CanBuyDragon
    {
        get { return this.Use<IDataCenter>().PlayerModel.CanBuy(_buyDragonCost); }
    }

    internal DragonSelectionFilter? DragonSelectionFilter { get; set; }

    internal string NotEnoughtResourcesToBuyDragonTitle {get { return this.Use<ILocale>().GetString("buy_substitution_dragon_title"); } }
    internal string NotEnoughtResourcesToBuyDragonBody  {get { return this.Use<ILocale>().GetString("buy_substitution_dragon_1"); } }
    /// <summary>
    /// This getter dereferences _buyDragonCost without a null check, so it should only be read when
    /// Init received a cost.
    /// </summary>
    internal string NotEnoughtResourcesToBuyDragonCostTitle {get { return String.Format(this.Use<ILocale>().GetString("buy_substitution_dragon_2"), _buyDragonCost.RealBalance); } }
    internal string NotEnoughtResourcesToBuyDragonDontAskLable {get { return this.Use<ILocale>().GetString("confirmation_ask_description"); } }
    internal string BuyDragonLabel {get { return this.Use<ILocale>().GetString("go_to"); } }
    internal string HelperText { get; set; }

    internal int SelectedTab
    {
        get { return _selectedTab; }
        set
        {
            _selectedTab = value;
            RecalculateDragons();
        }
    }

    internal bool ShowBuyButton
    {
        get
        {
            // Market availability is checked for the category filter that matches the current tab.
            var filter = this.Use<IMarketInitializer>().GetItemsAvailabilityFrom(MarketCategories.Dragons, MarketCategoriesFilters.ToFilter(SelectedTab));
            // The button shows only when no dragon matched, Init allowed buying, and at least one
            // market dragon for the tab has DisableCode.No.
            return !HasDragons && _buyAvailable && filter.Any(pair => pair.Value == DisableCode.No);
        }
    }

    public override bool CanRefreshBindings { get; protected set; }

    private void NotifyInitialPropertyChanged()
    {
        CanRefreshBindings = true;

        PropertyChanged(() => BuyButtonText);
        PropertyChanged(() => FilteredDragons);
        PropertyChanged(() => HasDragons);
        PropertyChanged(() => NoDragonsMessage);
        PropertyChanged(() => ShowBuyButton);
        PropertyChanged(() => HeaderText);
        PropertyChanged(() => InfoText);
        PropertyChanged(() => SelectedDragon);
        PropertyChanged(() => BuyDragonRealBalanceCost);
        PropertyChanged(() => BuyDragonCost);
        PropertyChanged(() => CanBuyDragon);
    }

    public void Init(string header, string info, IDragonSelectionFilter filter,
                        bool canBuyDragon, string perkType = null, Common.Models.GameCurrency buyDragonCost = null,
                        IEnumerable<int> additionFilteredDragons = null, Func<IDragonElementData, IDragonElementData, int> sort = null)
    {
        // _sortingFunc, _perkType and CurrentFilter must be set before RecalculateDragons below,
        // which reads all three.
        _sortingFunc = sort;
        _buyAvailable = canBuyDragon;
        HeaderText = header;
        InfoText = info;
        _allDragons = filter.GetSuitableDragons(this.Use<IDataCenter>().ModelsPool.Dragons);
        CurrentFilter = filter;
        _buyDragonCost = buyDragonCost;
        _perkType = perkType;

        var _filter = filter as LibraryOpenDialogScenarioViewModel.LibraryDragonFilter;
        // DragonSelectionFilter is set only for library filters; for any other filter type it
        // keeps its previous value.
        if (_filter != null) DragonSelectionFilter = _filter.DragonSelectionFilter;

        RecalculateDragons();
        NotifyInitialPropertyChanged();
    }

    private string GetNoDragonsMessage()
    {
        var res = string.Empty;

        var currentElementLevel = this.Use<ISharedLogicQuery>().Player.GetTopEssence();
        // The message checks top essence against the selected tab. The flag passed to Init is
        // left as it is for ShowBuyButton.
        var elementLevelReached = currentElementLevel >= SelectedTab;

        // When dragons are present, the message stays an empty string.
        if (!FilteredDragons.Any())
        {
            var habitatDefinition = Locator.Def.Habitats.FirstOrDefault(e => e.ElementType == SelectedTab);
            
            string elementName = "filter_no_dragon_level";
            // When no habitat exists for the tab's element, the message instead names the element,
            // found by matching its bitmask in the elements table, with an empty name if none
            // matches.
            if (habitatDefinition == null)
            {
                var elementDefinition = Locator.Def.ElementsTable.Elements
                            .FirstOrDefault(e => e.BitMask == SelectedTab);
                string elementConstantName = elementDefinition == null ? string.Empty : elementDefinition.Name;
                elementName = Locale.Instance.GetString("filter_no_habitats_for_element_type", Locale.Instance.GetString(elementConstantName));
            }

            // If the top essence has reached the tab value, or no habitat exists, the text depends
            // on whether buying is offered. Otherwise the player is told the level required to
            // unlock the element.
            if (elementLevelReached || habitatDefinition == null)
            {
                res = Locale.Instance.GetString(ShowBuyButton ? "filter_no_dragon" : elementName);
            }
            else
            {
                res = Locale.Instance.GetString(
                        "filter_level_requared_for_element",
                        Locale.Instance.GetString(this.Use<IDragonFiltrationHelper>().GetElementName(SelectedTab)),
                        SharedLogicQuery.Instance.Player.GetLevelRequaredForElement(SelectedTab));
            }
            
        }
        return res;
    }

    /// <summary>
    /// Rebuilds the list in place, so the bound List instance stays the same across tab changes.
    /// </summary>
    private void RecalculateDragons()
    {
        FilteredDragons.Clear();

        foreach (var dragon in _allDragons)
        {
            if (SelectedTab != 0)
            {
                var dragonDefinition = dragon.Definition;
                // Bitwise test against the tab mask. For example, tab 4 keeps a dragon with
                // ElementTypes 6 (4 & 6 = 4) and skips one with 3 (4 & 3 = 0).
                if ((dragonDefinition.ElementTypes & SelectedTab) == 0)
                    continue;
            }
            FilteredDragons.Add(new DragonElementFromModel(dragon, CurrentFilter, _perkType, true));
        }

        if (_sortingFunc != null)
        {
            // List.Sort is not stable, so dragons the comparer rates equal may change order
            // between rebuilds.
            FilteredDragons.Sort((m1, m2) => _sortingFunc.Invoke(m1, m2));
        }

        PropertyChanged(() => FilteredDragons);
        PropertyChanged(() => NoDragonsMessage);
        PropertyChanged(() => ShowBuyButton);
        PropertyChanged(() => HasDragons);
    }
}
