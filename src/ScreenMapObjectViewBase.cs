/*
 * Provides the shared base for the screen that appears when a map object is selected. Init binds
 * the screen to a map view and its model, then subscribes to upgrade-complete and state-change
 * events, selects the object, and registers for time-ranged notifications. ReleaseOldEvents undoes
 * each of these steps and marks the selection result as Close. Each button handler first records
 * in ViewModel.SelectResult which action was chosen, then starts that action through the tool
 * manager, the market controller or a dialog. The speed-up path decides whether to accelerate an
 * upgrade or an active process, then lets SpeedUpHelper call back into OnSpeedUpComplete, which
 * buys the next state and returns to the main screen. Subclasses refresh their buttons by
 * overriding UpdateElements.
 */
using System.Linq;
using System;

using UnityEngine;

using Common.Models;
using Garsatia.Core;
using Garsatia.Gui;
using Garsatia.Core.Config;

public abstract class ScreenMapObjectViewBase<T> : View<T>, IScreenMapObject, INotifiable where T : MovableViewModel
{
	protected IMapObjectView View;
	protected IMapObjectModel MapObjectModel;
	/// <summary>
	/// Model whose process the speed-up and sell checks look at. Init sets it to the same object as
	/// MapObjectModel.
	/// </summary>
	protected IObjectModel ProcessingModel;

	public abstract void Notify(NotificationCenter.Notification notification);

    #region init
    public override ViewType ViewType
    {
        get
        {
            return ViewType.Screen;
        }
    }

    public int ItemId
    {
        get
        {
            return MapObjectModel.ItemId;
        }
    }

    public virtual void Init(IMapObjectView mapObjectView)
	{
		if (IsDisposed)
		{
			return;
		}

		ViewModel.SelectResult = SelecectedMapObjectResult.None;

        ProcessingLocaleKey = "speed_up_building";

        // When the screen is re-initialized for another object, handlers and selection from the
        // previous one are released before the fields are overwritten.
        if (MapObjectModel != null || ProcessingModel != null)
        {
            ReleaseOldEvents();
        }

        View = mapObjectView;
        MapObjectModel = mapObjectView.Model;
        // By default the processing model is the map object itself, so HaveActiveProcess and the
        // speed-up checks look at the same object unless a subclass changes this field.
        ProcessingModel = MapObjectModel;

        MapObjectModel.OnUpgradeComplete += OnComplete;
        MapObjectModel.OnStateIdChanged += OnStateChanged;

        Select();

        NotificationCenter.DefaultCenter.AddObserver(this, typeof(ITimeRangedEventListener));
        ViewModel.InitMapView(View);
    }

    public void MakeDefaultAction()
    {
        // CanMakeAction returns false here, so nothing happens unless a subclass overrides both
        // methods.
        if (CanMakeAction())
        {
            MakeAction();
        }
    }

    public bool IsOwnerOfView(IMapObjectView view)
    {
        // The interface-typed operands are compared by reference.
        return view == View;
    }

    protected override void ReleaseOldEvents()
    {
        // Releasing deselects the object and hides its timer before unsubscribing. The selection
        // result is set to Close, overwriting whatever action was recorded earlier.
        Deselect();
        ViewModel.SelectResult = SelecectedMapObjectResult.Close;

        if (MapObjectModel != null)
        {
            MapObjectModel.OnUpgradeComplete -= OnComplete;
            MapObjectModel.OnStateIdChanged -= OnStateChanged;
        }

        NotificationCenter.DefaultCenter.RemoveObserver(this, typeof(ITimeRangedEventListener));
        base.ReleaseOldEvents();
    }
    #endregion

    protected void Select()
    {
        // Each of these helpers reads View into a local and returns quietly if no view is bound
        // yet.
        var view = View;
        if (view == null)
        {
            return;
        }

        var clickable = view.Clickable;
        if (clickable != null)
        {
            clickable.Select();
        }

        SetTimerVisible(true);
    }

    protected void Deselect()
    {
        var view = View;
        if (view == null)
        {
            return;
        }

        var clickable = view.Clickable;
        if (clickable != null)
        {
            clickable.Deselect();
        }

        SetTimerVisible(false);
    }

    protected void SetTimerVisible(bool state)
    {
        var view = View;
        if (view == null)
        {
            return;
        }

        view.SetTimerVisible(state);  //"upgrade label" visibility
    }

    protected virtual void SpeedUpLogging(int speedUpPrice, string typeId)
    {
        UserEventLog.LogEvent(UserEventType.speed_up, speedUpPrice, new object[] { "real_balance", typeId });
    }

    public virtual void ReInit()
    {
        DebugLogs.D.LogError("Common", "reinit");
    }

    #region actions

    /// <summary>
    /// After confirming or cancelling the current tool, the tool manager is always switched back to
    /// the "click" tool.
    /// </summary>
    protected virtual void ConfirmTool()
    {
        ToolManager.ConfirmTool();
		ToolManager.SwitchTool("click");
	}

	protected virtual void CancelTool()
	{
	    ToolManager.CancelTool();
		ToolManager.SwitchTool("click");
	}

    // building cant be sold / speeded up / transfered to another archipelago
    protected bool IsBeingBuilt()
    {
        // State id 0 is treated as the construction state.
        return this.MapObjectModel.StateId == 0;
    }

    protected virtual bool CanSell()
    {
        // Selling requires a sellable definition, no running process, no upgrade in progress and a
        // finished construction; all four must hold.
        return this.MapObjectModel.Definition.Sellable 
            && !this.HaveActiveProcess
            && !this.MapObjectModel.IsUpgrading()
            && !this.IsBeingBuilt();
    }

    protected bool HaveActiveProcess
    {
        get
        {
            return this.ProcessingModel != null && this.ProcessingModel.IsProcessing();
        }
    }

    protected void OnSellConfirm()
    {
        ConfirmTool();
        Close();
    }

    // Запуск ускорения в зависимости от того, ускоряем ли апгрейд здания или процесс
    protected virtual void ExecuteSpeedUp(bool forceConfirm = false)
    {
        // Elements are refreshed first so the buttons match the current state. If neither model
        // can speed up, nothing starts.
        UpdateElements();
        bool canSpeedUpMapObject = MapObjectModel.CanSpeedUpState();
        if (!canSpeedUpMapObject && !ProcessingModel.CanSpeedUpState())
        {
            return; // ускорять особо нечего
        }

        // если ускорение апгрейда
        if (canSpeedUpMapObject && MapObjectModel.IsUpgrading())
        {
            StartSpeedup(MapObjectModel, "speed_up_upgrade", forceConfirm);
            return;
        }

        // если ускорение активного процесса
        if (this.HaveActiveProcess)
        {
            StartSpeedup(ProcessingModel, ProcessingLocaleKey, forceConfirm);
            return;
        }
    }

    protected string ProcessingLocaleKey { get; set; }


    // Вызов ускорения апгрейда здания
    protected void StartSpeedup(IObjectModel mModel, string localeKey, bool forceConfirm = false)
    {
        // SpeedUpHelper receives this screen and OnSpeedUpComplete, which it calls with the model
        // once the speed-up goes through.
        var speedupHelper = SpeedUpHelper.Start(
            localeKey, 
            mModel, 
            DataCenter.PlayerModel,
            OnSpeedUpComplete,
            this,
            forceConfirm
        );
    }

    #endregion

    #region makeAction
    protected virtual bool CanMakeAction()
    {
        return false;
    }

    protected virtual void MakeAction()
    {
    }
    #endregion

    #region speedup
    protected void OnSpeedUpClick()
    {
        TutorialLogger.Instance.LogEvent(TutorialLogger.GetEventId("speed_up_{0}", this.MapObjectModel));

        Debug.Log("SCR MAP OBJ MED: speed up!");
        ExecuteSpeedUp();
    }

    private void OnSpeedUpComplete(ISpeedUpCompatible speedUpComparable)
    {
        var mapModel = speedUpComparable as IObjectModel;
        // The cost is read before the buy command runs, so the logged price is the value from
        // before the purchase.
        int currentBuyCost = mapModel.BuyNextStateCost;

        SharedLogicCommands.BuyNextState(mapModel.ItemId, mapModel.StateId, mapModel.TypeId);

        SpeedUpLogging(currentBuyCost, mapModel.TypeId);

        ToolManager.ResetTarget();
		
        // After a successful speed-up the tool target is cleared and the main screen replaces this
        // one.
        GuiManager.I.Screen.ShowMainScreen();
    }
    #endregion

    #region mapObjectActions

#region mapObjectAvailableButtons
    protected virtual void OnCloneClick()
    {
		ViewModel.SelectResult = SelecectedMapObjectResult.Clone;
        // The buy tool is pointed at this object's type before the market purchase starts, so the
        // placed copy is the same type.
        ToolManager.GetTool<BuyTool>("buy").TargetTypeId = MapObjectModel.TypeId;
        MarketController.I.BuyItem(MapObjectModel.TypeId);
    }

    protected virtual void OnInfoClick()
    {
		ViewModel.SelectResult = SelecectedMapObjectResult.Info;
        GuiManager.I.ShowDialog<DialogMapObjectInfoMediator>(this).Init(MapObjectModel, OnUpgradeClick);
    }

    protected virtual void OnUpgradeClick()
    {
        ViewModel.SelectResult = SelecectedMapObjectResult.Upgrade;
        MarketController.I.InitUpgrade(MapObjectModel, UpdateElements);
    }

    protected virtual void OnMoveClick()
    {
		ViewModel.SelectResult = SelecectedMapObjectResult.Move;
	    // For immovable building types, a transfer starts only when the view model says the
	    // building must migrate, toward its target archipelago; only then is the TO_ARCHIPELAGO
	    // button added. Every other type starts a transfer with no target and always gets that
	    // button.
	    var toolButtons = ToolButton.CONFIRM | ToolButton.CANCEL | ToolButton.ROTATE;
	    if (Constants.IMMOVABLE_BUILDING_TYPES.Contains(View.Model.Definition.GetType()))
	    {
	        if (ViewModel.NeedToMoveBuilding)
	        {
	            BeginTransfer(this.ViewModel.MigrationTargetArchipelago);
	            toolButtons = toolButtons | ToolButton.TO_ARCHIPELAGO;
	        }
	    }
	    else
	    {
            BeginTransfer();
	        toolButtons |= ToolButton.TO_ARCHIPELAGO;
	    }
	    var tool = ToolManager.SwitchTool("move");
        ToolManager.SetTarget(View);

        Use<IGuiManager>()
            .ShowScreen<ScreenPlaceMapObjectMediator>()
            .Init(toolButtons, View.Model.Definition);
    }

    protected virtual void OnSellClick()
    {
		ViewModel.SelectResult = SelecectedMapObjectResult.Sell;

        string title = Locale.Instance.GetString("sell_map_object_title");

        MapObjectDefinition mapObjectDefinition = this.MapObjectModel.Definition;

        // An unsellable or blocked object gets an OK-only dialog built from the model's
        // blocked-message key and the object name, and the sell tool is never switched on.
        if (!mapObjectDefinition.Sellable || MapObjectModel.IsBlocked)
        {
            string blockedMessage = string.Format(Locale.Instance.GetString(MapObjectModel.BlockedMessage), mapObjectDefinition.Name);

            var dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>(this);
            dialog.InitOK(title, blockedMessage, "close", false);
        }
        else
        {
            ToolManager.SwitchTool("sell");
            ToolManager.SetTarget(View);

            GameCurrency cost = mapObjectDefinition.SellCost;
            string message = string.Format(Locale.Instance.GetString("sell_map_object_1"), mapObjectDefinition.Name);

            string messageWarning = Locale.Instance.GetString("sell_map_object_2");

            // Yes confirms the sell tool and closes this screen; no cancels the tool. Either way
            // the tool manager returns to the "click" tool.
            var dialog = MarketController.CreateYesNoDialog(OnSellConfirm, CancelTool, false);
            dialog.InitYesNo(title, message, messageWarning, cost, null, false, "yes", "no", true);

            // When selling this type loses tokens, the dialog shows a warning about tokens lost
            // after the sale.
            bool isTokenLosingObject = SharedLogicQuery.Instance.Tokens.GetTokensLostOnSellMapItem(mapObjectDefinition.TypeId) > 0;
            if (isTokenLosingObject)
            {
                dialog.ShowTokenSign(false);
                dialog.ShowWarningText(Locale.Get("tokens_lost_after_sale"));
            }
        }
    }
    #endregion


    private void BeginTransfer(string toArchipelagoId = null)
	{
	    ViewModel.PutObject(View.Model as IMovableObject, toArchipelagoId);
	}

    #endregion

    protected virtual void OnComplete(MapObjectModelEvent e)
    {
        UpdateElements();
    }

    protected virtual void UpdateElements()
    {

    }

    /// <summary>
    /// A state change refreshes the buttons and closes any open yes/no dialog, for example a sell
    /// confirmation built for the previous state.
    /// </summary>
    protected virtual void OnStateChanged(ObjectModelEvent e)
    {
        UpdateElements();

        var yesNoDialog = GuiManager.I.Dialog.Find<DialogYesNoMediator>();
        if (yesNoDialog != null)
        {
            GuiManager.I.Dialog.CloseDialog(yesNoDialog);
        }
    }
}
