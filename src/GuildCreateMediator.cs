/*
 * Drives the guild creation panel: a name input with a clear button, the creation price, an emblem
 * edit button and a create button. Typed names reach the view model through NameChanged. The
 * create button is enabled only once the name has more than two characters. Pressing create asks
 * the view model to create the guild, or opens an OK dialog when the shared creation rule forbids
 * it.
 */
using Garsatia.Core.Config;
using Garsatia.Gui;
using Parsing;
using UnityEngine;

[PlatformSpecificView(RunPlatform.Develop | RunPlatform.Android | RunPlatform.iOS | RunPlatform.Amazon | RunPlatform.Wp, typeof(GuildCreateMediator), "DialogGuilds")]
public class GuildCreateMediator : View<GuildCreateViewModel>
{
    [SerializeField]
    private UIButton _createButton;

    [SerializeField]
    private UIButton _emblemEditButton;

    [SerializeField]
    private UIInput _nameInput;

    [SerializeField]
    private UIButton _clearNameButton;

    [SerializeField]
    private UILabel _creationPriceLabel;

    public override ViewType ViewType
    {
        get
        {
            return ViewType.ChildComponent;
        }
    }

    protected override void PrepareBindings()
    {
        this.Bind(() => Name, vm => vm.Name);
    }

    public string Name
    {
        get
        {
            return _nameInput.value;
        }
        set
        {
            // The clear button is visible only while there is text.
            _clearNameButton.gameObject.SetActive(!((string.IsNullOrEmpty(value))));
            // A value that differs from the input only in letter case leaves the input untouched.
            if (_nameInput.value.Equals(value, System.StringComparison.OrdinalIgnoreCase))
                return;
            _nameInput.Set(value);
        }
    }

    public void Awake()
    {
        // OnCreate is called from Awake here. The create button starts disabled until NameChanged
        // sees a name of three or more characters.
        OnCreate();
        NGUIHelper.ButtonEnable(_createButton, false);
        Events.Map(_createButton.onClick, OnCreateButtonClick);
        Events.Map(_emblemEditButton.onClick, OnEmblemEditButtonClick);

        Events.Map(_clearNameButton.onClick, () => _nameInput.Set(string.Empty));
        Events.Map(_nameInput.onChange, NameChanged);
        // The "D" format prints the integer cost as plain digits, e.g. 500 as "500".
        _creationPriceLabel.text = ViewModel.CreationCost.ToString("D");
        _nameInput.onValidate += NameValidate;
        _nameInput.characterLimit = 30;
    }

    void OnEmblemEditButtonClick()
    {
        ViewModel.SetContentCaseEmblem();
    }

    void NameChanged()
    {
        ViewModel.Name = _nameInput.value;
        // Three characters is the minimum: "ab" keeps the button off, "abc" turns it on.
        NGUIHelper.ButtonEnable(_createButton, _nameInput.value.Length > 2);
    }

    char NameValidate(string text, int cursorPosition, char c)
    {
        //Test for first SPACE or illegal symbol
        if (cursorPosition == 0 && c == ' ')
            return '\0';
        // Returning '\0' makes the input drop the typed character. Otherwise the current language
        // decides whether the character is allowed.
        return Locale.Instance.CurrentLanguage.IsCharInputAllowed(c) ? c : '\0';
    }

    void OnCreateButtonClick()
    {
        // The rule is checked before creating. When it fails, the player gets localized title and
        // text instead of a silent no-op.
        if (ViewModel.CanCreateGuild)
            ViewModel.CreateGuild();
        else
        {
            DialogYesNoMediator dialog = Use<IGuiManager>().CreateView<DialogYesNoMediator>();
            dialog.InitOK(Locale.Get("cant_create_guild_title"), Locale.Get("cant_create_guild_text"), "close", false);
        }
    }
}
