/*
 * Drives the screen for a selected obstacle on the map. Init picks the remove button's label and
 * click handler by model type. Dragon quest obstacles open a dragon task dialog. Dragon obstacles
 * check the player level and then open dragon selection. Other obstacles check the level, then the
 * essence cost and the balance, before confirming cleaning. UpdateElements shows the remove button
 * only at StateId 0 and the speed-up button only at a nonzero StateId when speed-up is allowed.
 * OnStateChanged reruns UpdateElements, or at StateId 2 or higher returns to the main screen.
 */
using Common.Models;
using Garsatia.Gui;
using Tools;
using UnityEngine;

[PlatformSpecificView (Garsatia.Core.Config.RunPlatform.All, typeof (ScreenObstacleMediator), "ScreenObstacle")]
public class ScreenObstacleMediator : ScreenMapObjectMediator
{
    [SerializeField]
    private LabeledButton mRemoveButton;
    [SerializeField]
    private UISprite mIconRemove;
    [SerializeField]
    private UISprite mIconChestRemove;

    public override void Init(IMapObjectView mapObjectView)
    {
        base.Init(mapObjectView);
        // The quest type is tested first, so a model matching it never reaches the dragon obstacle
        // branch.
        if (MapObjectModel is DragonQuestObstacleMapObjectModel)
        {
            this.InitButton(mRemoveButton, "open_button", OnRemoveQuestObstacleClick);
        }
        else
        {
            if (MapObjectModel is DragonObstacleMapObjectModel)
            {
                // Ruin definitions keep the same handler but label the button with the build key
                // instead of the remove key.
                var key = MapObjectModel.Definition.IsRuin ? "start_build_ruin" : "remove_button";
                this.InitButton(mRemoveButton, key, OnRemoveDragonObstacleClick);
            }
            else
            {
                this.InitButton(mRemoveButton, "remove_button", OnRemoveObstacleClick);
            }
        }
        // Quest obstacles get their own speed-up label key, and every other obstacle shares the
        // cleaning key.
        ProcessingLocaleKey = (MapObjectModel is DragonQuestObstacleMapObjectModel) ? "speed_up_dragon_quest" : "speed_up_cleaning";
        UpdateElements();
    }

    protected override void UpdateElements()
    {
        CheckRemoveButton();
        CheckSpeedUpButton();
        Redraw();
        SetTimerVisible(true);
    }

    private void CheckRemoveButton()
    {
        // The remove button needs StateId 0, while CheckSpeedUpButton needs a nonzero StateId, so
        // the two buttons are never shown together.
        NGUITools.SetActive(mRemoveButton.gameObject, MapObjectModel.StateId == 0);
        bool isDragonQuestObstacle = MapObjectModel is DragonQuestObstacleMapObjectModel;
        NGUITools.SetActive(mIconRemove.gameObject, !isDragonQuestObstacle);
        NGUITools.SetActive(mIconChestRemove.gameObject, isDragonQuestObstacle);
    }

    protected override void CheckSpeedUpButton()
    {
        NGUITools.SetActive(mSpeedUpButton.gameObject, MapObjectModel.StateId != 0 && MapObjectModel.CanSpeedUpState() == true);
    }

    private void OnRemoveQuestObstacleClick()
    {
        var dialog = GuiManager.I.ShowDialog<DialogDragonTaskMediator>(this);
        dialog.Init(MapObjectModel as DragonQuestObstacleMapObjectModel);
    }

    private void OnRemoveObstacleClick()
    {
        // This assumes Definition is an ObstacleDefinition; otherwise def is null and reading
        // CleanCost throws.
        ObstacleDefinition def = MapObjectModel.Definition as ObstacleDefinition;
        GameCurrency cost = def.CleanCost;

        // Level gate example: with MinAvailableLevel 10 and player level 8, an OK dialog names the
        // level and the obstacle, and nothing is bought. When Restrictions is null, the check is
        // skipped.
        if (def.Restrictions != null && def.Restrictions.MinAvailableLevel > DataCenter.PlayerModel.Level)
        {
            string title = Locale.Instance.GetString("clean_title");
            string textKey = string.Format(Locale.Instance.GetString("clean_obstacle_need_level"), def.Restrictions.MinAvailableLevel, def.Name);
            var dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>(this);
            dialog.InitOK(title, textKey, "close", true);
        }
        else
        {
            // A non-empty resource part of the cost routes payment through the essence purchase
            // dialog, which calls RemoveObstacle only on its success event. Pure currency costs go
            // on to the balance check below.
            if (!def.CleanCost.Resources.IsEmpty())
            {
                DialogBuyForEssencesMediator dialogEssence = GuiManager.I.ShowDialog<DialogBuyForEssencesMediator>(this);
                dialogEssence.OnBuySuccess += RemoveObstacle;
                dialogEssence.Init(def);
            }
            else
            {
                if (!DataCenter.PlayerModel.CanBuy(cost))
                {
                    ShowNotEnoughCurrencyDialog(cost);
                }
                else
                {
                    ShowConfirmDialog("clean_title", "clean_dialog_1", "clean_dialog_2", cost, RemoveObstacle);
                }
            }
        }
    }

    private void OnRemoveDragonObstacleClick()
    {
        MapObjectDefinition def = MapObjectModel.Definition;
        
        if (def.Restrictions != null && def.Restrictions.MinAvailableLevel > DataCenter.PlayerModel.Level)
        {
            string title = Locale.Instance.GetString("clean_title");
            string textKey = string.Format(Locale.Instance.GetString("clean_obstacle_need_level"), def.Restrictions.MinAvailableLevel, def.Name);
            var dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>(this);
            dialog.InitOK(title, textKey, "close", true);
        }
        else
        {
            var dialog = GuiManager.I.ShowDialog<DialogObstacleCleanDragonSelectionMediator>(this);
            dialog.Init(MapObjectModel as DragonObstacleMapObjectModel);
        }
    }

    private void RemoveObstacle()
    {
        RemoveObstacle(false);
    }

    /// <summary>
    /// The flag is passed straight to CleanObstacle; the parameterless overload used by both dialog
    /// paths always passes false.
    /// </summary>
    private void RemoveObstacle(bool cleanFirRealBalance)
    {
        ViewModel.CleanObstacle(MapObjectModel, cleanFirRealBalance);
    }

    void ShowNotEnoughCurrencyDialog(GameCurrency currency)
    {
        // Chooses which balance the shop opens on: any real_balance amount above zero selects
        // real_balance, and otherwise game_balance is used.
        string costName = "game_balance";
        if (currency.Get("real_balance") > 0)
        {
            costName = "real_balance";
        }
        var dialog = MarketController.CreateYesNoDialog(() => { OnConfirmBuyResources(costName); }, OnCancel, false);
        dialog.InitNotEnoughResource(currency);
    }

    private void ShowConfirmDialog(string titleKey, string textKey, string text2Key, GameCurrency currency, System.Action confirmHandler)
    {
        string title = Locale.Instance.GetString(titleKey);
        string text = Locale.Instance.GetString(textKey);
        string text2 = Locale.Instance.GetString(text2Key);

        var dialog = MarketController.CreateYesNoDialog(confirmHandler, OnCancel, false);
        dialog.InitYesNo(title, text, text2, currency, null, false, "yes", "no", true);
    }

    private void OnConfirmBuyResources(string costType)
    {
        var dialog = GuiManager.I.ShowDialog<DialogMarketMediatorBase>();
        dialog.Init(Common.Models.MarketCategories.Treasures, costType);
    }

    private void OnCancel()
    {
        // Declining either currency dialog closes this whole screen, not just the dialog.
        Close();
    }

    protected override void OnStateChanged(ObjectModelEvent e)
    {
        // At StateId 2 or above, this screen gives way to the main screen and the tool target is
        // cleared; lower states only refresh the buttons.
        if (MapObjectModel.StateId >= 2)
        {
            GuiManager.I.Screen.ShowMainScreen();
            ToolManager.ResetTarget();
        }
        else
        {
            UpdateElements();
        }
    }
}
