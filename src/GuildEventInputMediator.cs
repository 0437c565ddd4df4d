/*
 * Text box for posting a guild event. Typed characters pass through OnEventValidate. Each change
 * updates the clear button and forwards the text to the view model, whose visibility and
 * permission flags come back through bindings. Enter posts the text through the view model and
 * clears the box.
 */
using Garsatia.Core.Config;
using Garsatia.Gui;
using Guilds.Models;

[PlatformSpecificView(RunPlatform.All, typeof(GuildEventInputMediator), "EventInput")]
public class GuildEventInputMediator : View<GuildEventInputViewModel>
{
    [UnityEngine.SerializeField]
    private UIButton _enterButton;

    [UnityEngine.SerializeField]
    private UILabel _eventLabel;

    [UnityEngine.SerializeField]
    private UIInput _inputLabel;

    [UnityEngine.SerializeField]
    private UIButton _clearButton;

    [UnityEngine.SerializeField]
    private UILabel _placeholderLabel;

    #region override

    private void Awake()
    {
        _inputLabel.Start();
        Events.Map(_enterButton.onClick, OnEnter);
        Events.Map(_clearButton.onClick, OnClear);
        _inputLabel.onValidate += OnEventValidate;
        Events.Map(_inputLabel.onChange, OnChange);
    }

    #endregion
    #region Binding

    protected override void PrepareBindings()
    {
        base.PrepareBindings();
        this.Bind(() => IsEnabled, vm => vm.IsEnabled);
        this.Bind(() => PlaceholderVisibility, vm => vm.PlaceholderVisibility);
        this.Bind(() => ClearButtonVisibility, vm => vm.ClearButtonVisibility);
    }

    public void OnChange()
    {
        // The clear button is shown immediately from the raw text; SetInputLabel below then
        // recomputes the same flag in the view model.
        NGUITools.SetActive(_clearButton.gameObject, !string.IsNullOrEmpty(_inputLabel.value));

        _eventLabel.gameObject.GetComponent<UIInput>().characterLimit = 1000;

        ViewModel.SetInputLabel(_inputLabel.value);
    }

    public bool IsEnabled
    {
        get
        {
            return ViewModel.IsEnabled;
        }
        set
        {
            // Without write rights the whole input, buttons included, is deactivated.
            gameObject.SetActive(value);
        }
    }

    private bool PlaceholderVisibility
    {
        get
        {
            return ViewModel.PlaceholderVisibility;
        }
        set
        {
            _placeholderLabel.gameObject.SetActive(value);
            // The enter button is enabled exactly when the placeholder is hidden, that is, when
            // text is present.
            NGUIHelper.ButtonEnable(_enterButton, !value);
        }
    }

    private char OnEventValidate(string text, int cursorPosition, char c)
    {
        // Returning (char)0 rejects the character: a space typed at position 0 is refused, so text
        // cannot start with a space, and other characters pass only if the current language allows
        // them.
        if (cursorPosition == 0 && c == ' ')
        {
            return (char)0;
        }

        return Locale.Instance.CurrentLanguage.IsCharInputAllowed(c) ? c : (char)0;
    }

    private void OnClear()
    {
        _inputLabel.Set(string.Empty, true);
    }

    public bool ClearButtonVisibility
    {
        get
        {
            return ViewModel.ClearButtonVisibility;
        }
        set
        {
            _clearButton.gameObject.SetActive(value);
        }
    }

    #endregion
    #region Private

    private void OnEnter()
    {
        ViewModel.AnnouncementAddCommand(_eventLabel.text);
        OnClear();
    }
    #endregion

    public override ViewType ViewType
    {
        get
        {
            return ViewType.ChildComponent;
        }
    }
}
