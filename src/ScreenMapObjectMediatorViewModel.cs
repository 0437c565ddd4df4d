/*
 * Runs the on-map panel for a selected object of type T. It shows the object's name, wires
 * localized click handlers to each labeled button that is present, and registers those buttons
 * under fixed tutorial ids. Visibility of individual buttons is toggled by the Check methods, and
 * Redraw repositions the layout and refreshes the progress buttons. Every frame, Update fills the
 * speed-up button's progress bar and timer text from an upgrade or an active process. The clone
 * button is re-evaluated on Init and on every notification the base class forwards to Notify.
 */
using Common.Models;

using System.Collections.Generic;
using System;
using System.Linq;

using UnityEngine;

using Garsatia.Core;


public class ScreenMapObjectMediatorViewModel<T> : ScreenMapObjectViewBase<T> where T : MovableViewModel
{
    [SerializeField]
    protected Layout mLayout;

    [SerializeField]
    protected UILabel mNameLabel;

    #region buttons
    [SerializeField]
    protected LabeledButton mCloneButton;

    [SerializeField]
    protected LabeledButton mInfoButton;

    [SerializeField]
    protected LabeledButton mUpgradeButton;

    [SerializeField]
    protected LabeledButton mMoveButton;

    [SerializeField]
    protected LabeledButton mSellButton;

    [SerializeField]
    protected ProgressButton mSpeedUpButton;

    /// <summary>
    /// Progress-capable buttons collected by InitButton so that Redraw can refresh their progress
    /// sprites together.
    /// </summary>
    private List<ProgressButton> progressButtons;
	#endregion

	#region init
	protected SpeedUpHelper speedupHelper;

    private const string SPEED_UP_BUTTON_ID = "SpeedUpButton";
    private const string MOVE_BUTTON_ID = "MoveButton";
    private const string UPGRADE_BUTTON_ID = "UpgradeButton";
    private const string INFO_BUTTON_ID = "InfoButton";
    private const string SELL_BUTTON_ID = "SellButton";


    public override void Init(IMapObjectView mapObjectView)
    {
        if (IsDisposed)
        {
            return;
        }
        base.Init(mapObjectView);

        ObjectDefinition objectDefinition = MapObjectModel.Definition;

        mNameLabel.text = objectDefinition.Name;

        // The list must exist before the InitButton calls below, because InitButton adds any
        // ProgressButton to it.
        progressButtons = new List<ProgressButton>();

        InitButton(mCloneButton, "clone_button", OnCloneClick);
        InitButton(mInfoButton, "info_button", OnInfoClick);
        InitButton(mUpgradeButton, "upgrade_button", OnUpgradeClick);
        InitButton(mMoveButton, "move_button", OnMoveClick);
        InitButton(mSellButton, "sell_button", OnSellClick);
        // The speed-up button gets a different label key when the view model reports the speed-up
        // as free.
        if (this.ViewModel.IsSpeedUpFree())
            InitButton(mSpeedUpButton, "library_book_free", OnSpeedUpClick);
        else
			InitButton(mSpeedUpButton, "speed_up_button", OnSpeedUpClick);

		Select();

        if (mSpeedUpButton != null)
        {
            RegisterTutorialObject(SPEED_UP_BUTTON_ID, mSpeedUpButton.gameObject);
        }
        if (mInfoButton != null)
        {
            RegisterTutorialObject(INFO_BUTTON_ID, mInfoButton.gameObject);
        }
        if (mMoveButton != null)
        {
            RegisterTutorialObject(MOVE_BUTTON_ID, mMoveButton.gameObject);
        }
        if (mUpgradeButton != null)
        {
            RegisterTutorialObject(UPGRADE_BUTTON_ID, mUpgradeButton.gameObject);
        }
        if (mSellButton != null)
        {
            RegisterTutorialObject(SELL_BUTTON_ID, mSellButton.gameObject);
        }

        UpdateCloneButtonState();
    }

    /// <summary>
    /// The clone button is shown only when the definitions say this object's type can be bought.
    /// The layout is then repositioned even when the button is absent, so the remaining buttons
    /// close any gap.
    /// </summary>
    private void UpdateCloneButtonState()
    {
        if (mCloneButton != null)
        {
            mCloneButton.gameObject.SetActive(DataCenter.Definitions.IsBuyable(this.View.Model.TypeId));
        }
        mLayout.Reposition();
    }

    
    /// <summary>
    /// A null button is skipped, so a prefab can leave any of these buttons unassigned. The label
    /// is localized from the key, and the click handler is mapped onto the button's onClick.
    /// </summary>
    protected virtual void InitButton(LabeledButton button, string labelKey, EventDelegate.Callback clickHandler)
    {
        if (button == null)
        {
            return;
        }

        button.Label.text = Locale.Instance.GetString(labelKey);
        Events.Map(button.Button.onClick, clickHandler);

        var progressButton = button as ProgressButton;
        if (progressButton)
        {
            progressButtons.Add(progressButton);
        }
    }
    #endregion

    #region actions

    protected override void OnComplete(MapObjectModelEvent e)
    {
        // The name is read again from the event's model, so the label follows the definition after
        // an upgrade completes.
        mNameLabel.text = e.Model.DefinitionBase.Name;
        
        UpdateElements();
    }

    // защита - нельзя продать здание, пока оно строится
    protected virtual void CheckSellButton()
    {
        // Visible only when CanSell passes, which rules out unsellable objects, running processes,
        // upgrades and objects still at state 0.
        NGUITools.SetActive(mSellButton.gameObject, this.CanSell());
    }

    protected virtual void CheckUpgradeButton()
    {
        // нет кнопки
        if (mUpgradeButton == null)
        {
            return;
        }

        // Shown only when the definition allows upgrades and the market controller accepts an
        // upgrade for this model.
        var visible = MapObjectModel.Definition.Upgradable && MarketController.I.CanUpgrade(MapObjectModel);

        NGUITools.SetActive(mUpgradeButton.gameObject, visible);
	}

	protected virtual void CheckSpeedUpButton()
	{
		if (mSpeedUpButton == null)
		{
			return;
		}

        // Shown if either the map object or the processing model can speed up its current state.
        NGUITools.SetActive(mSpeedUpButton.gameObject, MapObjectModel.CanSpeedUpState() || ProcessingModel.CanSpeedUpState());
	}

    #endregion

	protected virtual void Redraw()
	{
        mLayout.Reposition();

        // All progress displays are hidden first and then all are redrawn, so a button with
        // nothing running is left without a stale bar.
        foreach (var progressButton in progressButtons)
        {
            progressButton.HideProgress();
        }

        foreach (var progressButton in progressButtons)
        {
            progressButton.UpdateProgressSprites();
        }
	}
    

    #region logic
    
    /// <summary>
    /// ProgressBar update
    /// </summary>
    public virtual void Update()
    {
        if (MapObjectModel == null)  
        {
            return;
        }

        // No progress work is done while the speed-up button is missing or hidden in the
        // hierarchy.
        if (mSpeedUpButton == null || !mSpeedUpButton.gameObject.activeInHierarchy)
        {
            return;
        }

        // An upgrade takes precedence over an active process. The upgrade's total length comes
        // from the first upgrade state's duration. If that duration is null, int.MaxValue makes
        // the elapsed fraction close to zero, so the bar reads almost full.
        if (MapObjectModel.IsUpgrading())
        {
            long timeLeft = (long)(MapObjectModel.UpgradeExpiresDate - TimeProvider.Instance.GetTime());
            UpdateSpeedUpProgress(timeLeft, MapObjectModel.Definition.UpgradeTypeDef.States[0].Duration ?? int.MaxValue);
        }
        else if (this.HaveActiveProcess)
        {
            long timeLeft = (long)(ProcessingModel.StateExpiresDate - TimeProvider.Instance.GetTime());
            UpdateSpeedUpProgress(timeLeft, ProcessingModel.StateExpiresDate - ProcessingModel.StateStartDate);
        }
    }
	
	/// <summary>
	/// Progress is the elapsed fraction of the duration. For example, timeLeft 30 and duration 120
	/// give 1 - 0.25 = 0.75. A negative timeLeft (already expired) is clamped to 0, so the bar
	/// shows full and the text shows zero time.
	/// </summary>
	protected virtual void UpdateSpeedUpProgress(long timeLeft, long duration)
	{
        if (timeLeft < 0)
        {
            timeLeft = 0;
        }

        mSpeedUpButton.ProgressValue = 1 - (timeLeft / (float)duration);
        mSpeedUpButton.ProgressText = ToolHelper.StringifyTime(timeLeft, ToolHelper.SHORT_TIME_SCHEMA, 2);
	}
    #endregion

    public override void Notify(NotificationCenter.Notification notification)
    {
        // Every notification, whatever its content, only re-checks whether the clone button should
        // be visible.
        UpdateCloneButtonState();
    }

    /// <summary>
    /// Searches the current screen's children of type TComp and highlights only the first one that
    /// matches the predicate. The loop breaks after that one.
    /// </summary>
    public void Highlight<TComp>(Func<TComp, bool> predicate) where TComp : MonoBehaviour
    {
        TComp[] comps = GuiManager.I.Screen.Current.Component.GetComponentsInChildren<TComp>();
        foreach (TComp comp in comps.Where(predicate))
        {
            NGUIHelper.Highlight(comp.gameObject);
            break;
        }
    }
}
