/*
 * Runs the nursery screen, which adds a buy-egg button and one egg button for each dragon id in
 * the nursery model, all inserted into the layout in front of the info button. Init binds to a new
 * view only, subscribes to the nursery's upgrade, state and dragon-list events, and builds the egg
 * buttons. A change to the dragon list rebuilds them through ReInit. Clicking an egg either opens
 * the hatch dialog or offers a paid speed-up charged in real balance, optionally behind a
 * confirmation dialog. UpdateElements re-checks every button's visibility and keeps the timer
 * shown, and ReleaseOldEvents unsubscribes and destroys the egg buttons.
 */
using System.Collections.Generic;
using System.Linq;
using System;

using UnityEngine;

using Garsatia.Core;
using Garsatia.Core.Config;
using Common.Models;
using Garsatia.Gui;


[PlatformSpecificView(RunPlatform.All, typeof(ScreenNurseryMediator), "ScreenNursery")]
public class ScreenNurseryMediator : ScreenMapObjectMediator
{
    [SerializeField] private LabeledButton mBuyEggButton;
    private List<EggButtonMediator> _eggElements;

    public DialogResult Result { get; private set; }

    private readonly string BUTTON_BUY_EGG = "BuyEggButton";
    private readonly string BUTTON_EGG_ID_TEMPLATE = "EggButton_{0}";
    private readonly string BUTTON_EGG_BACK_ID_TEMPLATE = "EggButtonBack_{0}";

    public override void Init(IMapObjectView mapObjectView)
    {
		// Re-initializing with the view already bound is ignored, so handlers are not subscribed
		// twice and egg buttons are not rebuilt.
		if (mapObjectView == this.View)
		{
			return;
		}

        base.Init(mapObjectView);

        InitButton(mBuyEggButton, "buy_button", OnBuyEggClick);

        RegisterTutorialObject(BUTTON_BUY_EGG, mBuyEggButton.Button.gameObject);

        ReInit();

        Model.OnUpgradeComplete += OnNurseryUpgradeComplete;
        Model.OnStateIdChanged += OnNurseryStateChangedHandler;
        Model.OnDragonsIdChange += ReInit;
    }

    public override void ReInit()
    {
        ClearEggElements();
        InitEggElements();
    }

    /// <summary>
    /// Unity's Start builds the egg buttons only if a model is bound and they have not been built
    /// yet.
    /// </summary>
    private void Start()
    {
        if (this.Model == null) { return; }

        if (_eggElements == null)
        {
            ReInit();
        }
    }

    #region model data

    private NurseryMapObjectModel Model
    {
        get
        {
            return MapObjectModel as NurseryMapObjectModel;
        }
    }

    private NurseryDefinition Def
    {
        get
        {
            return MapObjectModel.Definition as NurseryDefinition;
        }
    }

    #endregion

    #region egg buttons

    private void InitEggElements()
    {
        // A fresh list is built from Model.DragonsId, and the buttons are refreshed once all eggs
        // are added, because the sell check depends on the egg count.
        _eggElements = new List<EggButtonMediator>();
        foreach (int dragonId in Model.DragonsId)
        {
            AddEgg(dragonId);
        }
        UpdateElements();
    }

    private void ClearEggElements()
    {
        if (_eggElements == null)
        {
            return;
        }

        // The loop walks backward because DropEggButton removes each entry from the same list.
        // Every drop repositions the layout. The list is then set to null, which lets Start tell
        // that it must be rebuilt.
        for (int i = _eggElements.Count; i-- > 0; )
        {
            DropEggButton(_eggElements[i], true);
        }

        _eggElements = null;
    }

    private void OnNurseryUpgradeComplete(MapObjectModelEvent e)
    {
        UpdateElements();
    }

    private void OnNurseryStateChangedHandler(ObjectModelEvent e)
    {
        UpdateElements();
    }

    private void AddEgg(int dragonId)
    {
        var dragon = DataCenter.ModelsPool.GetObjectModel(dragonId) as DragonObjectModel;

        EggButtonMediator button = Use<IGuiManager>().CreateView<EggButtonMediator>(mLayout.gameObject);
        // Each egg button is inserted at the info button's current index, so the eggs sit before
        // the info button in the order they were added.
        mLayout.Insert(mLayout.IndexOf(mInfoButton.transform), button.transform);
        button.Init(dragon);
        button.OnClick += OnEggButtonClick;
        _eggElements.Add(button);

        // Two tutorial ids are registered per egg, keyed by the dragon's type id: one for the
        // background and one for the button.
        RegisterTutorialObject(string.Format(BUTTON_EGG_BACK_ID_TEMPLATE, dragon.Definition.TypeId), button.Background);
        RegisterTutorialObject(string.Format(BUTTON_EGG_ID_TEMPLATE, dragon.Definition.TypeId), button.gameObject);
    }

    private void DropEggButton(EggButtonMediator eggButton, bool repositionButtons = false)
    {
        _eggElements.Remove(eggButton);
        mLayout.Remove(eggButton.transform);
        eggButton.OnClick -= OnEggButtonClick;
        NGUITools.Destroy(eggButton.gameObject);
        if (repositionButtons)
        {
            mLayout.Reposition();
        }
    }

    private void OnEggButtonClick(EggButtonMediator eggButton)
    {
        Result = DialogResult.Selected;
        DragonObjectModel dragon = eggButton.Dragon;

        TutorialLogger.Instance.LogEvent(TutorialLogger.GetEventId("click_egg_button_{0}", dragon));

        // Nothing happens if the map has no view for the dragon. An uninitialized view shows a
        // loading dialog instead of an action.
        IObjectView modelObject = Use<IMapView>().GetView(dragon.ItemId);
        if (modelObject == null)
        {
            return;
        }

        if (!modelObject.Initialized)
        {
            GuiManager.I.ShowDialog<DialogYesNoMediator>(this).InitOK(Locale.Instance.GetString("loading_0"), Locale.Instance.GetString("loading_in_progress"), "close", false);
            return;
        }

        if (eggButton.Completed)
        {
            GuiManager.I.ShowDialog<DialogHatchActionMediator>(this).Init(dragon);
        }
        else
        {
            // The expiry difference is divided by 1000 to get seconds, and a negative remainder
            // becomes zero. The cost is the remaining hours rounded up, so 90 minutes gives 1.5
            // and then 2, while an expired timer costs 0.
            var rest = TimeSpan.FromSeconds((dragon.StateExpiresDate - TimeProvider.Instance.GetTime()) / 1000d);
            if (rest.TotalSeconds < 0)
            {
                rest = new TimeSpan();
            }
            int speedUpCost = Mathf.CeilToInt((float)rest.TotalHours);

            //speedup warning
            if (PlayerPreferences.BuyConfirmation)
            {
                string title = Locale.Instance.GetString("speed_up_title");
                string message = string.Format(Locale.Instance.GetString("speed_up_hatch"),
                    ToolHelper.StringifyTime(rest.TotalMilliseconds, ToolHelper.DIALOG_TIME_SCHEMA, 2));

                string cost = string.Format(Locale.Instance.GetString("speed_up_cost"));

                // Yes calls OnSpeedUpConfirm with the cost calculated above. The dynamic message
                // reads the dragon's remaining time again each time it is evaluated.
                var dialog = MarketController.CreateYesNoDialog(delegate { OnSpeedUpConfirm(dragon, speedUpCost); }, null, true);

                dialog.InitYesNo(title, message, cost, speedUpCost, DialogYesNoMediator.CostType.RealBalance, Locale.Instance.GetString("confirmation_ask_description"), true, "yes", "no", true);
                dialog.InitDynamicMessage(title, message, () => Locale.Instance.GetString("speed_up_hatch", ToolHelper.StringifyTime(eggButton.Dragon.TimeToNextState.TotalMilliseconds, ToolHelper.DIALOG_TIME_SCHEMA, 2)));
                dialog.UpdateComplexLabel();

                SpeedUpWatcher.Create(rest, dialog);
            }
            else
                OnSpeedUpConfirm(dragon, speedUpCost);
        }
    }

    private void OnSpeedUpConfirm(DragonObjectModel dragon, int speedUpCost)
    {
        // The confirmation can arrive after this screen has been disposed, and in that case
        // nothing is bought.
        if (IsDisposed)
        {
            return;
        }

        // The price is a single real_balance entry equal to the speed-up cost. When the player
        // cannot afford it, the not-enough-currency dialog opens instead.
        var price = new GameCurrency(
            new Dictionary<string, long>
            {
                { "real_balance", speedUpCost },
            },
			false
		);

        if (DataCenter.PlayerModel.CanBuy(price))
        {
            ViewModel.BuyNextState(dragon); 

            UserEventLog.LogEvent(UserEventType.speed_up, speedUpCost, new object[] { "speed_up_hatch", dragon.TypeId });

            UpdateElements();
        }
        else
        {
            MarketController.I.ShowNotEnoughCurrencyDialog(price, null, true, true);
        }
    }

    #endregion

    #region logic
    
    protected override void UpdateElements()
    {
        CheckBuyEggButton();
        CheckSellButton();
        CheckUpgradeButton();
        CheckSpeedUpButton();

        Redraw();

        // always show the timer
        SetTimerVisible(true);
    }

    // защита - нельзя продать яйцо, пока оно лежит
    protected override void CheckSellButton()
    {
        // Selling is allowed only when the nursery holds no egg buttons and the base sell
        // conditions also pass.
        NGUITools.SetActive(mSellButton.gameObject, (_eggElements.Count == 0) && CanSell());
    }

    #endregion

    private void CheckBuyEggButton()
    {
        // available to add eggs
        NGUITools.SetActive(mBuyEggButton.gameObject, Model.CanPlaceEgg);

        // Child panel depths are normalized after the buy-egg button is toggled.
        Use<IGuiManager>().NormalizeChildPanelDepths(gameObject);
    }

    protected override void CheckSpeedUpButton()
    {
        // The speed-up button is shown only for state ids below 3, and only if the map object can
        // speed up its state; the processing model is not consulted here.
        NGUITools.SetActive(mSpeedUpButton.gameObject, this.MapObjectModel.StateId < 3 && MapObjectModel.CanSpeedUpState());
    }

    public void OnBuyEggClick()
    {
        Use<IGuiManager>().ShowDialog<DialogMarketMediatorBase>(null).Init(MarketCategories.Dragons, null, null, true, true, null);
    }

    protected override void ReleaseOldEvents()
    {
        // These unsubscriptions mirror the ones added in Init. The egg buttons are destroyed
        // before the base release runs.
        Model.OnUpgradeComplete -= OnNurseryUpgradeComplete;
        Model.OnStateIdChanged -= OnNurseryStateChangedHandler;
        Model.OnDragonsIdChange -= ReInit;

        ClearEggElements();

        base.ReleaseOldEvents();
    }
}
