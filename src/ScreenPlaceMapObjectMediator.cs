/*
 * Shows the confirm, cancel, rotate and optional move-to-archipelago buttons while an object is
 * being placed. Each button is visible only if its flag is set in the bitmask passed to Init. Each
 * click records a PlaceDialogResult on the view model before acting through ToolManager or the
 * view model. Disposal switches the tool back to click and clears its target.
 */
using Garsatia.Gui;
using Holoville.HOTween;
using UnityEngine;

using System.Linq;

[PlatformSpecificView (Garsatia.Core.Config.RunPlatform.All, typeof (ScreenPlaceMapObjectMediator), "ScreenPlaceMapObject")]
public class ScreenPlaceMapObjectMediator : View<ScreenPlaceMapObjectViewModel>, IBackButtonHandler
{
    private const string COMFIRM_BUTTON_ID = "ConfirmButton";
    private const string ROTATE_BUTTON_ID = "RotateButton";
    private const string CANCEL_BUTTON_ID = "CancelButton";
    private const string TO_ARCHIPELAGO_BUTTON_ID = "MoveToArchipelagoButton";

    [SerializeField]
    private Layout mLayout;
    [SerializeField]
    private LabeledButton mConfirmButton;
    [SerializeField]
    private LabeledButton mRotateButton;
    [SerializeField]
    private LabeledButton mCancelButton;
    [SerializeField]
    private LabeledButton mMoveToArchipelagoButton;

    /// <summary>
    /// Zero sets no flags, so every button stays hidden until Init supplies a mask.
    /// </summary>
    private ToolButton buttonsMask = 0;

    /// <summary>
    /// Must run before any button is used, since InitButtons reads the mask stored here.
    /// </summary>
    public void Init(ToolButton _toolButtonsBitmask, ObjectDefinition _def)
    {
        this.buttonsMask = _toolButtonsBitmask;
        this.InitButtons();
    }

    public void Init(ToolButton _toolButtonsBitmask, DragonObjectModel _dom)
    {
        // The dragon overload initialises the view model first, so MoveToArchipelago can open the
        // map in transfer mode. The other overload leaves the dragon unset, which gives the plain
        // map.
        ViewModel.Init(_dom);
        this.Init(_toolButtonsBitmask, _dom.DefinitionBase);
    }

    private void InitButtons()
    {
        this.InitButton(ToolButton.CONFIRM, mConfirmButton, "confirm_button", OnConfirmClick);
        this.InitButton(ToolButton.CANCEL, mCancelButton, "cancel_button", OnCancelClick);
        this.InitButton(ToolButton.ROTATE, mRotateButton, "rotate_button", OnRotateClick);
        // These are registered even when the mask has hidden the button.
        RegisterTutorialObject(COMFIRM_BUTTON_ID, mConfirmButton.gameObject);
        RegisterTutorialObject(ROTATE_BUTTON_ID, mRotateButton.gameObject);
        RegisterTutorialObject(CANCEL_BUTTON_ID, mCancelButton.gameObject);
        // This button is optional; when the field is unassigned, it is neither set up nor
        // registered for the tutorial.
        if (mMoveToArchipelagoButton != null)
        {
            this.InitButton(ToolButton.TO_ARCHIPELAGO, mMoveToArchipelagoButton, "goto_map", OnMoveToArchipelagoClick);
            RegisterTutorialObject(TO_ARCHIPELAGO_BUTTON_ID, mMoveToArchipelagoButton.gameObject);
        }
        // Runs last, after every button's visibility has been set.
        this.UpdateButtonsLayout();
    }

    private void OnConfirmClick()
    {
        TutorialLogger.Instance.LogEvent("confirm_place_object");
        ViewModel.PlaceResult = PlaceDialogResult.Confirm;
        // The main screen is shown only when ConfirmTool returns true; otherwise this screen stays
        // open with the result already set to Confirm.
        if (ToolManager.ConfirmTool())
        {
            _container.Use<IGuiManager>().Screen.ShowMainScreen();
        }
    }

    private void OnRotateClick()
    {
        ToolManager.AdditionalAction(AdditionalAction.ROTATE);
    }

    private void OnCancelClick()
    {
        // The result is recorded first, then the tool is cancelled, any running transfer is
        // cleared, and finally the screen closes.
        ViewModel.PlaceResult = PlaceDialogResult.Cancel;
        ToolManager.CancelTool();
        ViewModel.Cancel();
        Close();
    }

    private void OnMoveToArchipelagoClick()
    {
        ViewModel.PlaceResult = PlaceDialogResult.MoveToOtherArcipelago;
        // The screen closes before the view model opens the map.
        Close();
        ViewModel.MoveToArchipelago();
    }

    private void UpdateButtonsLayout()
    {  
        mLayout.ResetElements();
    }

    private void InitButton(ToolButton _buttonType, LabeledButton _button, string _buttonLabel, EventDelegate.Callback _clickHandler)
    {
        if (_button == null)
        {
            return;
        }

        // Example: a mask of CONFIRM and CANCEL hides the rotate button and leaves its click
        // unmapped.
        bool toShow = IsSet(_buttonType, buttonsMask);
        NGUITools.SetActive(_button.gameObject, toShow);

        if (toShow)
        {
            _button.Label.text = Locale.Instance.GetString(_buttonLabel);
            Events.Map(_button.Button.onClick, _clickHandler);
        }
    }

    private bool IsSet(ToolButton _flag, ToolButton _mask)
    {
        // True when any bit of the flag appears in the mask.
        return (_mask & _flag) != 0;
    }

    public override ViewType ViewType
    {
        get { return ViewType.Screen; }
    }

    protected override void OnDispose()
    {
        base.OnDispose();
        ToolManager.SwitchTool("click");
        ToolManager.ResetTarget();
    }

    #region IBackButtonHandler implementation

    /// <summary>
    /// The back button behaves exactly like the cancel button.
    /// </summary>
    public void OnBackButton()
    {
        this.OnCancelClick();
    }

    #endregion
}
