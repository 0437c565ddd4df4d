/*
 * Edits a guild emblem made of a symbol, a shield and a background, each with an icon and a
 * colour. The icon pickers write names straight into the view model's Emblem and push it to the
 * preview child. Each colour button starts a scenario that opens a colour drop-down by the button
 * and, when it closes, writes the chosen colour into the matching part. Confirm saves before
 * switching the dialog content; cancel only switches it.
 */
using System.Collections;

using Garsatia.Core.Config;
using Garsatia.Gui;
using Parsing.Converters;
using Guilds.Models;
using UnityEngine;

[PlatformSpecificView(RunPlatform.Develop | RunPlatform.Android | RunPlatform.iOS | RunPlatform.Amazon | RunPlatform.Wp, typeof(GuildEmblemMediator), "DialogGuilds")]
public class GuildEmblemMediator : View<GuildEmblemViewModel>
{
    [SerializeField]
    private UIIconInput _iconInput1;

    [SerializeField]
    private UIIconInput _iconInput2;

    [SerializeField]
    private UIIconInput _iconInput3;

    [SerializeField]
    private UIButton _backgroundColorButton;

    [SerializeField]
    private UIButton _emblemColorButton;

    [SerializeField]
    private UIButton _symbolColorButton;

    [SerializeField]
    private UIButton ConfirmEmblemEditButton;

    [SerializeField]
    private UIButton CancelEmblemEditButton;

    #region override

    public override ViewType ViewType
    {
        get
        {
            return ViewType.ChildComponent;
        }
    }

    public override void OnCreate()
    {
        base.OnCreate();

        // Picker 1 edits the symbol, picker 2 the shield and picker 3 the background; each handler
        // stores the selected name in that part and then calls UpdateDependentViewModel so the
        // preview icon receives the emblem.
        _iconInput1.IconNames = ViewModel.GetSymbolsByDef();
        _iconInput1.CurrentIndexChanged += () =>
            {
                ViewModel.Emblem.Symbol.Icon = _iconInput1.CurrentIconName;
                ViewModel.UpdateDependentViewModel();
            };

        _iconInput2.IconNames = ViewModel.GetShieldsByDef();
        _iconInput2.CurrentIndexChanged += () =>
            {
                ViewModel.Emblem.Shield.Icon = _iconInput2.CurrentIconName;
                ViewModel.UpdateDependentViewModel();
            };

        _iconInput3.IconNames = ViewModel.GetBackgroundsByDef();
        _iconInput3.CurrentIndexChanged += () =>
            {
                ViewModel.Emblem.Background.Icon = _iconInput3.CurrentIconName;
                ViewModel.UpdateDependentViewModel();
            };

        Events.Map(ConfirmEmblemEditButton.onClick, OnConfirmEmblemEditButton);
        Events.Map(CancelEmblemEditButton.onClick, OnCancelEmblemEditButton);
        Events.Map(_backgroundColorButton.onClick, OnBackgroundColorButtonClick);
        Events.Map(_emblemColorButton.onClick, OnEmblemColorButtonClick);
        Events.Map(_symbolColorButton.onClick, OnSymbolColorButtonClick);
    }
    #endregion
    #region Private

    private void OnBackgroundColorButtonClick()
    {
        OnSymbolClick(ViewModel.Emblem.Background, _backgroundColorButton);
    }

    private void OnEmblemColorButtonClick()
    {
        OnSymbolClick(ViewModel.Emblem.Shield, _emblemColorButton);
    }

    private void OnSymbolColorButtonClick()
    {
        OnSymbolClick(ViewModel.Emblem.Symbol, _symbolColorButton);
    }

    /// <summary>
    /// Shared by the three colour buttons: the child view model carries the emblem part to
    /// recolour, and the button serves as both anchor and source id for the drop-down. The scenario
    /// service then runs ColorButtonClickScenarioView.Scenario, which writes the result back.
    /// </summary>
    private void OnSymbolClick(Emblem.ColoredIcon interestedColoredIcon, UIButton buttonForAnchor)
    {
        var viewModel = ViewModel.CreateChildViewModel<ColorButtonClickScenarioViewModel>();
        viewModel.InterestedColoredIcon = interestedColoredIcon;
        var scenarioView = Use<IGuiManager>().CreateView<ColorButtonClickScenarioView>(viewModel : viewModel);
        scenarioView.ButtonForAnchor = buttonForAnchor;
        scenarioView.parentView = this;
        Use<IScenarioService>().StartScenario(scenarioView);
    }

    private void OnConfirmEmblemEditButton()
    {
        // Saving comes first so the emblem is handed up to the edit screen's icon before the
        // dialog content changes.
        ViewModel.SaveEmblem();
        ViewModel.SetContentCaseCreate();
    }

    private void OnCancelEmblemEditButton()
    {
        // Cancel skips SaveEmblem, so the edit screen's icon view model is not given the edited
        // emblem.
        ViewModel.SetContentCaseCreate();
    }

    #endregion

    #region Binding

    protected override void PrepareBindings()
    {
        // The view's Emblem is bound to the view model's Emblem, and its setter refreshes the
        // three pickers.
        this.Bind(() => Emblem, vm => vm.Emblem);
    }

    public Emblem Emblem
    {
        get
        {
            return ViewModel.Emblem;
        }
        set
        {
            // A null emblem leaves the pickers showing their last icons and colours.
            if (value == null)
            {
                return;
            }

            UpdateEmblemIcon(value);
        }
    }
    #endregion
    #region Logic

    private void UpdateEmblemIcon(Emblem emblem)
    {
        _iconInput1.CurrentIconName = emblem.Symbol.Icon;
        _iconInput1.CurrentIconColor = emblem.Symbol.Color;

        _iconInput2.CurrentIconName = emblem.Shield.Icon;
        _iconInput2.CurrentIconColor = emblem.Shield.Color;

        _iconInput3.CurrentIconName = emblem.Background.Icon;
        _iconInput3.CurrentIconColor = emblem.Background.Color;
    }
    #endregion

    #region Scenario
    public class ColorButtonClickScenarioView : ScenarioBase<ColorButtonClickScenarioViewModel>
    {
        public UIButton ButtonForAnchor { get; set; }
        public GuildEmblemMediator parentView;
        public override System.Collections.Generic.IEnumerable<IScenarioStep> Scenario()
        {
            // The drop-down manager is keyed by the anchor button's instance id; when
            // TryCreateView gives null, no drop-down opens and the scenario ends with the colour
            // unchanged.
            var dropDownManager = Use<IGuiDropDownManager>();
            var instanceId = ButtonForAnchor.GetInstanceID();
            var view = dropDownManager.TryCreateView<GuildEmblemColorsDropDownDialogMediator>(sourceId: instanceId);
            if (view == null)
            {
                yield break;
            }

            var parentWidget = ButtonForAnchor.gameObject.GetComponentInChildren<UIWidget>();

            // The drop-down is moved to the first UIWidget found on or under the anchor button,
            // then offset by (-126, 35, 0) in its local space.
            view.transform.position = parentWidget.gameObject.transform.position;
            view.transform.localPosition += new Vector3(-126, 35, 0);

            // Execution resumes only after the drop-down has closed; a null ColorString writes
            // nothing, otherwise the hex colour goes into the handed-over part and
            // PropertyChangeEmblem re-raises Emblem and updates the preview.
            yield return new SimpleScenarioStep<GuildEmblemColorsDropDownDialogMediator>(StepCondition.ViewClosed);
            if (view.ColorString != null)
            {
                ViewModel.InterestedColoredIcon.Color = ColorConverter.HexToColor(view.ColorString);
                parentView.ViewModel.PropertyChangeEmblem();
            }
        }
    }
    public class ColorButtonClickScenarioViewModel : ViewModelBase
    {
        public Emblem.ColoredIcon InterestedColoredIcon;
        #region Constructor

        public ColorButtonClickScenarioViewModel(IServiceContainer container, IViewModelFactory factory)
            : base(container, factory)
        {
        }
        #endregion
    }
    #endregion
}
