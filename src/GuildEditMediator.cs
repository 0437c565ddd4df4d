/*
 * Binds the guild settings panel to GuildEditViewModel: description, guild type, minimum entry
 * level and that level's bounds. It shows either the create or the change sub-panel according to
 * the edit mode. Edits flow back through input events: description text on each change, and the
 * level on each value change. The type button opens a drop-down scenario that the view model
 * builds. The chosen entry returns through AcceptDropDownResult, whose id is cast to GuildType.
 */
using Garsatia.Core.Config;
using Garsatia.Gui;
using Guilds.Models;
using UnityEngine;

[PlatformSpecificView(RunPlatform.Develop | RunPlatform.Android | RunPlatform.iOS | RunPlatform.Amazon | RunPlatform.Wp, typeof(GuildEditMediator), "DialogGuilds")]
public class GuildEditMediator : View<GuildEditViewModel>, IDropDownButtonScenarioAcceptor
{
    [SerializeField]
    private UIButton _changeGuildTypeButton;

    [SerializeField]
    private UIInput _descriptionLabelInput;

    [SerializeField]
    private UILabel _typeLabel;

    [SerializeField]
    private UILabel _descriptionLabel;

    [SerializeField]
    private GameObject _createPanel;

    [SerializeField]
    private GameObject _changePanel;

    [SerializeField]
    private UIButton _clearDescriptionButton;

    [SerializeField]
    private UINumberInput _minimumLevelInput;

    public string Description
    {
        get
        {
            return _descriptionLabelInput.value;
        }
        set
        {

            // The clear button is visible only while the description is non-empty.
            _clearDescriptionButton.gameObject.SetActive(!((string.IsNullOrEmpty(value))));
            // A value equal to the current text, ignoring case, leaves the input as typed.
            if (_descriptionLabelInput.value.Equals(value, System.StringComparison.OrdinalIgnoreCase))
                return;
            _descriptionLabelInput.Set(value);
        }
    }

    public string GuildTypeDisplayName
    {
        get
        {
            return _typeLabel.text;
        }
        set
        {
            _typeLabel.text = value;
        }
    }

    public int MinimumEntryLevel
    {
        get
        {
            return _minimumLevelInput.Value;
        }
        set
        {
            _minimumLevelInput.Value = value;
        }
    }

    /// <summary>
    /// The getters read the view model directly. The setters only push the bound limits into the
    /// number input.
    /// </summary>
    public int MinimumEntryLevel_MaxValue
    {
        get
        {
            return ViewModel.MinimumEntryLevel_MaxValue;
        }
        set
        {
            _minimumLevelInput.MaxValue = value;
        }
    }

    public int MinimumEntryLevel_MinValue
    {
        get
        {
            return ViewModel.MinimumEntryLevel_MinValue;
        }
        set
        {
            _minimumLevelInput.MinValue = value;
        }
    }

    public GuildEditViewModel.EditMode EditMode
    {
        get
        {
            return ViewModel.CurrentEditMode;
        }
        set
        {
            // Exactly one of the two panels is active for either mode.
            _changePanel.SetActive(value == GuildEditViewModel.EditMode.Change);
            _createPanel.SetActive(value == GuildEditViewModel.EditMode.Create);
        }
    }

    public override ViewType ViewType
    {
        get
        {
            return ViewType.ChildComponent;
        }
    }

    protected override void PrepareBindings()
    {
        this.Bind(() => Description, vm => vm.Description);
        this.Bind(() => MinimumEntryLevel, vm => vm.MinimumEntryLevel);
        this.Bind(() => MinimumEntryLevel_MaxValue, vm => vm.MinimumEntryLevel_MaxValue);
        this.Bind(() => MinimumEntryLevel_MinValue, vm => vm.MinimumEntryLevel_MinValue);
        this.Bind(() => EditMode, vm => vm.CurrentEditMode);
        this.Bind(() => GuildTypeDisplayName, vm => vm.GuildTypeDisplayName);
    }

    public void Awake()
    {
        // Placeholder text shown while the description is empty, taken from the locale.
        _descriptionLabelInput.defaultText = Use<ILocale>().GetString("type_guild_description_here");

        Events.Map(_changeGuildTypeButton.onClick, OnChangeGuildTypeButtonClick);
        Events.Map(_clearDescriptionButton.onClick, () => _descriptionLabelInput.Set(string.Empty));
        // The view model clamps the value, e.g. 3 is stored as 7.
        Events.Map(_minimumLevelInput.onValueChanged, () => ViewModel.MinimumEntryLevel = _minimumLevelInput.Value);
        _descriptionLabelInput.characterLimit = 70;
        _descriptionLabelInput.onValidate += DescriptionValidate;
        Events.Map(_descriptionLabelInput.onChange, DescriptionChanged);
    }

    private void DescriptionChanged()
    {
        ViewModel.Description = _descriptionLabelInput.value;
    }

    char DescriptionValidate(string text, int cursorPosition, char c)
    {
        //Test for first SPACE or illegal symbol
        if (cursorPosition == 0 && c == ' ')
            return '\0';
        // Returning '\0' makes the input drop the typed character. Otherwise the current language
        // decides whether it is allowed.
        return Locale.Instance.CurrentLanguage.IsCharInputAllowed(c) ? c : '\0';
    }

    private void OnChangeGuildTypeButtonClick()
    {
        var viewModel = ViewModel.CreateDropDownScenarioViewModel();
        var scenario = Use<IGuiManager>().CreateView<SimpleDropDownScenario>(viewModel: viewModel);
        // Anchors the drop-down to the button's widget and passes this view as the receiver of the
        // chosen value.
        scenario.Initialize(_changeGuildTypeButton.GetComponentInChildren<UIWidget>(), this, _changeGuildTypeButton.GetInstanceID());
        Use<IScenarioService>().StartScenario(scenario);
    }

    public void AcceptDropDownResult(DropDownValue result)
    {
        // A null result ends the choice with no change.
        if (result == null)
        {
            return;
        }
        // The view model gave ids 0, 1 and 2 to Open, ByRequest and Closed, so the cast depends on
        // those being the enum's values. Setting GuildType also refreshes the display name.
        ViewModel.GuildType = (GuildType)result.Id;
    }
}
