/*
 * Drives the guild search panel: a name field, a guild-type drop-down, an options panel with
 * player-count and entry-level limits, and the result list. User input reaches
 * GuildSearchViewModel in two ways. Each edit goes through SetInputLabel, while OnSearch copies
 * everything at once and then runs the search. The view model's state comes back through the
 * bindings in PrepareBindings. Awake wires the widget events, creates the list mediator and runs
 * an initial search, while OnCreate sets the numeric limits from the view model.
 */
using System;
using Assets.Scripts.Gui.CrossPromo;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

[PlatformSpecificView(RunPlatform.All, typeof(GuildSearchMediator), "GuildSearch")]
public class GuildSearchMediator : View<GuildSearchViewModel>, IDropDownButtonScenarioAcceptor
{
    [SerializeField]
    private UILabel _placeholderLabel;

    [SerializeField]
    private UIInput _inputLabel;

    [SerializeField]
    private UIButton _clearSearchLabelButton;


    [SerializeField]
    private UIButton _guildTypeButton;

    [SerializeField]
    private UILabel _guildTypeLabel;


    [SerializeField]
    private UIButton _searchButton;

    [SerializeField]
    private UIButton _optionsButton;

    [SerializeField]
    private GameObject _optionsPanel;

    [SerializeField]
    private UINumberInput _minPlayers;

    [SerializeField]
    private UINumberInput _maxPlayers;

    [SerializeField]
    private UINumberInput _minLevelToJoin;

    [SerializeField]
    private UIToggle _onlyAvailable;

    [SerializeField]
    private UILabel _emptyResultsLabel;

    [SerializeField]
    private DialogGuildsMediator _parent;

    private GuildsListMediator _guildsListView;


    /// <summary>
    /// Clip region handed to the list mediator's scroll panel when it is created.
    /// </summary>
    private readonly Vector4 _scrollRectDimentions = new Vector4(0f, -259f, 600f, 370f);


    public override ViewType ViewType { get { return ViewType.ChildComponent; } }

    public void Awake()
    {
        Events.Map(_inputLabel.onChange, OnChange);
        Events.Map(_searchButton.onClick, OnSearch);
        Events.Map(_optionsButton.onClick, OnOptionsClick);
        Events.Map(_clearSearchLabelButton.onClick, OnClearSearchLabel);
        Events.Map(_inputLabel.onSubmit, OnSearch);
        Events.Map(_guildTypeButton.GetComponentInChildren<UIButton>().onClick, OnPrivateButtonClick);
        Events.Map(_minPlayers.onValueChanged, MinPlayersChanged);
        Events.Map(_maxPlayers.onValueChanged, MaxPlayersChanged);


        // Filters each typed character before the input accepts it.
        _inputLabel.onValidate += OnNameValidate;
        _inputLabel.isSelected = false;
        _optionsPanel.SetActive(false);
        CreateListMediator();
        ViewModel.Search();

        Use<IGuiManager>().BringForward(_optionsPanel);
    }

    /// <summary>
    /// Returning (char)0 rejects the character. A space as the first character is refused, and any
    /// other character passes only if the current language allows it.
    /// </summary>
    private char OnNameValidate(string text, int cursorPosition, char c)
    {
        if (cursorPosition == 0 && c == ' ')
            return (char)0;

        return Locale.Instance.CurrentLanguage.IsCharInputAllowed(c) ? c : (char)0;
    }

    private void MaxPlayersChanged() {
        // Caps the minimum at the chosen maximum: with a maximum of 20, the minimum input cannot
        // go above 20.
        _minPlayers.MaxValue = _maxPlayers.Value;
    }


    private void MinPlayersChanged() {
        // Raises the maximum's floor to the chosen minimum; with MaxPlayersChanged this keeps the
        // minimum from passing the maximum.
        _maxPlayers.MinValue = _minPlayers.Value;
     
    }

    public override void OnCreate()
    {
        base.OnCreate();
        _minLevelToJoin.MinValue = ViewModel.MinEntryLvlMinBorder;
        // The entry-level filter cannot exceed the player's own level.
        _minLevelToJoin.MaxValue = ViewModel.PlayerLevel;
        _minPlayers.MinValue = ViewModel.MinPlayersMinBorder;
        _minPlayers.MaxValue = ViewModel.MinPlayersMaxBorder;

        _maxPlayers.MinValue = ViewModel.MaxPlayersMinBorder;
        _maxPlayers.MaxValue = ViewModel.MaxPlayersMaxBorder;
    }

    public void OnClearSearchLabel()
    {
        // Clears through the view model, whose InputLabel binding then empties the input field.
        ViewModel.SetInputLabel(string.Empty);
    }

    public void OnPrivateButtonClick()
    {
        var viewModel = ViewModel.CreateDropDownScenarioViewModel();

        var scenario = Use<IGuiManager>().CreateView<SimpleDropDownScenario>(null, null, viewModel);
        // Passes this view as acceptor, so the chosen type comes back through
        // AcceptDropDownResult.
        scenario.Initialize(_guildTypeButton.GetComponentInChildren<UIWidget>(), this, _guildTypeButton.GetInstanceID());
        Use<IScenarioService>().StartScenario(scenario);
    }

    public void OnSearch()
    {
        _inputLabel.isSelected = false;
        // Widget values are copied into the view model before Search, so the query uses what is on
        // screen.
        ViewModel.InputLabel = _inputLabel.value;
        ViewModel.MaxPlayers = _maxPlayers.Value;
        ViewModel.MinPlayers = _minPlayers.Value;
        ViewModel.MinLevel = _minLevelToJoin.Value;
        ViewModel.OnlyAccesible = _onlyAvailable.value;
        ViewModel.Search(_inputLabel.value);
        _optionsPanel.SetActive(false);
        // The search button stays disabled until OnEndSearchButtonDisable runs from the 1000 timer
        // subscription below; TryRelease is called on this view first.
        NGUIHelper.ButtonEnable(_searchButton, false);
        Use<ITimersService>().TryRelease(this);
        Use<ITimersService>().Subscribe(1000, OnEndSearchButtonDisable, true);
    }

    private void OnEndSearchButtonDisable()
    {
        NGUIHelper.ButtonEnable(_searchButton, true);
    }

    public void OnOptionsClick()
    {
        _optionsPanel.SetActive(!_optionsPanel.activeSelf);
    }

    public void OnChange()
    {
        ViewModel.SetInputLabel(_inputLabel.value);
    }
    
    protected override void PrepareBindings()
    {
        base.PrepareBindings();
        Bind(() => InputLabel, vm => vm.InputLabel);
        Bind(() => ClearButtonVisibility, vm => vm.ClearButtonVisibility);
        Bind(() => PlaceholderVisibility, vm => vm.PlaceholderVisibility);
        Bind(() => SubmitButtonEnable, vm => vm.SubmitButtonEnable);
        Bind(() => FindTypeName, vm => vm.FindTypeName);
        Bind(() => MinPlayers, vm => vm.MinPlayers);
        Bind(() => MaxPlayers, vm => vm.MaxPlayers);
        Bind(() => MinLevel, vm => vm.MinLevel);
        Bind(() => Available, vm => vm.OnlyAccesible);
        Bind(() => ShowEmptyResult, vm => vm.ShowEmptyResult);
    }

    private void CreateListMediator()
    {
        // The list is created only once per view.
        if (_guildsListView != null)
            return;
        _guildsListView = Use<IGuiManager>().CreateView<GuildsListMediator>(gameObject, viewModel: ViewModel.CreateGuildsListViewmodel());
        _guildsListView.SetScrollViewPanelClipRegion(_scrollRectDimentions);
    }

    public bool ShowEmptyResult
    {
        get { throw new NotImplementedException(); }
        set { NGUITools.SetActive(_emptyResultsLabel.gameObject, value); }
    }

    public int MinPlayers
    {
        get { throw new NotImplementedException(); }
        set { _minPlayers.Value = value; }
    }

    public int MaxPlayers
    {
        get { throw new NotImplementedException(); }
        set { _maxPlayers.Value = value; }
    }

    public int MinLevel
    {
        get { throw new NotImplementedException(); }
        set { _minLevelToJoin.Value = value; }
    }

    public bool Available
    {
        get { throw new NotImplementedException(); }
        set { _onlyAvailable.value = value; }
    }

    private string FindTypeName
    {
        get { throw new NotImplementedException(); }
        set { _guildTypeLabel.text = value; }
    }

    private bool SubmitButtonEnable
    {
        get { throw new NotImplementedException(); }
        set { NGUIHelper.ButtonEnable(_searchButton, value); }
    }

    private bool ClearButtonVisibility
    {
        get { throw new NotImplementedException(); }
        set { _clearSearchLabelButton.gameObject.SetActive(value); }
    }

    private bool PlaceholderVisibility
    {
        get { throw new NotImplementedException(); }
        set { _placeholderLabel.gameObject.SetActive(value); }
    }

    private string InputLabel
    {
        get { throw new NotImplementedException(); }
        set
        {
            // Writes only on a real change, so a binding update carrying the text the user just
            // typed leaves the input untouched.
            if (_inputLabel.value != value)
                _inputLabel.value = value;
        }
    }


    public void AcceptDropDownResult(DropDownValue result)
    {
        if (result == null)
            return;
        // A null result is ignored; otherwise the item's Id is cast to FindGuildType.
        ViewModel.FindType = (FindGuildType)result.Id;
    }
}
