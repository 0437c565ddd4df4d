/*
 * Starts a paid speed-up for a model with a wait time and a real-balance cost. Start finishes at
 * once when the wait is already negative, shows the not-enough-currency dialog when the balance is
 * short, and otherwise either calls complete directly or, when confirmation is on or forced, shows
 * and returns a yes/no dialog whose message tracks the remaining time. The balance is checked
 * again on confirm.
 */
using System;
using Common.Models;


public class SpeedUpHelper
{
    /// <summary>
    /// Locale keys for the message text that callers pass as localeKey; the private keys below are
    /// used by Start itself.
    /// </summary>
    public const string LK_SPEEDUP_BUILDING = "speed_up_building";
    public const string LK_SPEED_UP_DRAGON_QUEST = "speed_up_dragon_quest";
    public const string LK_SPEEDUP_UPGRADE = "speed_up_upgrade";
    public const string LK_SPEEDUP_HATCH = "speed_up_hatch";
    public const string LK_SPEEDUP_CROP = "speed_up_crop";
    public const string LK_SPEED_UP_BREEDING = "speed_up_breeding";
    public const string LK_SPEED_UP_CLEANING = "speed_up_cleaning";
    public const string LK_SPEED_UP_EVOLUTION = "evolution_speed_up";
    public const string EVOLUTION_SPEED_UP_IF_BUILDING_UPGRADING = "evolution_speed_up_if_building_upgrading";
    public const string LK_SPEED_UP_MAGIC_LAB_EXCHANGE = "speed_up_magic_lab";
    public const string LK_CRAFT_ARMOR = "speedup_armor_craft";
    public const string LK_CRAFT_AMULET = "speedup_armor_amulet";
    private const string LK_SPEED_UP_COST = "speed_up_cost";
    private const string LK_CONFIRMATION_ASK_DESCRIPTION = "confirmation_ask_description";
    private const string LK_SPEED_UP_TITLE = "speed_up_title";

	/// <summary>
	/// Init and start speed up, if user have enough money. If not show market. Or release success action
	/// </summary>
	/// <param name="localeKey">Locale key for text</param>
	/// <param name="model">Model</param>
	/// <param name="player">Player to get money</param>
	/// <param name="complete">Action called when speedUp completed</param>
	/// <param name="forceConfirm">Set to true to force confirmation dialog, confirmation dialog will be shown even with off "confirm pay" flag</param>
	/// <param name="showEvenWithNoMoney">Show screen even with no money</param>
    public static DialogYesNoMediator Start(string localeKey,  
                                            ISpeedUpCompatible model,
                                            IPlayerModel player, 
                                            Action<ISpeedUpCompatible> complete, 
                                            IView owner = null, 
                                            bool forceConfirm = false,
                                            bool showEvenWithNoMoney = false,
											Action onShowMarket = null)
    {
        var totalWaitTime = model.WaitTime;
        // Only a negative wait completes immediately; a wait of exactly zero still goes through
        // the cost check.
        if (totalWaitTime.TotalSeconds < 0)
        {
            complete(model);
            return null;
        }

        var cost = model.Cost;
        // The cost becomes a currency amount holding only the real-balance entry, used by both the
        // shortage dialog and the confirmation.
        var costGameCurrency = new GameCurrency(new System.Collections.Generic.Dictionary<string, long>(){{GameCurrency.REAL_BALANCE_ID, cost}}, false);
		// showEvenWithNoMoney skips this early shortage check so the confirmation can still
		// appear.
		if (player.RealBalance < cost && !showEvenWithNoMoney)
        {
            MarketController.I.ShowNotEnoughCurrencyDialog(costGameCurrency, onShowMarket, true);
        }
        else
        {
            //1. Надо открыть вопросник!
            if (PlayerPreferences.BuyConfirmation || forceConfirm)
            {
                var additionalText = String.Empty;
                var title = Locale.Instance.GetString(LK_SPEED_UP_TITLE);
                var msg = additionalText + Locale.Instance.GetString(localeKey, ToolHelper.StringifyTime(totalWaitTime.TotalMilliseconds, ToolHelper.DIALOG_TIME_SCHEMA, 2, shortMode: false));
                var add = Locale.Instance.GetString(LK_SPEED_UP_COST);

                var hint = Locale.Instance.GetString(LK_CONFIRMATION_ASK_DESCRIPTION);

                // 2. Показать этот вопросник!
                var ymd = GuiManager.I.ShowDialog<DialogYesNoMediator>(owner);
                ymd.OnConfirm += (_mDontAskToggle) =>
                {
                    // The dialog's don't-ask toggle is stored as the confirmation preference
                    // before anything else happens on confirm.
                    PlayerPreferences.BuyConfirmation = _mDontAskToggle;
                    // 3. Если запустить ускорение - дергаем каллбэк
                    if (player.RealBalance < cost)
                    {
                        // The balance can fall short here when showEvenWithNoMoney let the dialog
                        // open or when it changed while the dialog was up.
                        MarketController.I.ShowNotEnoughCurrencyDialog(costGameCurrency, onShowMarket, true);
                    }
                    else
                    {
                        complete(model);
                    }
                };

                ymd.InitYesNo(title, msg, add, costGameCurrency, hint, PlayerPreferences.BuyConfirmation || forceConfirm);
                // The lambda rereads model.WaitTime each time it is evaluated, so the message can
                // show the remaining time rather than the time when the dialog opened.
                ymd.InitDynamicMessage(title, msg,
                                       () => additionalText + Locale.Instance.GetString(localeKey,
                                                                                        ToolHelper.StringifyTime(
                                                                                            model.WaitTime.TotalMilliseconds,
                                                                                            ToolHelper.DIALOG_TIME_SCHEMA, 2,
                                                                                            shortMode: false)));
                ymd.UpdateComplexLabel();

                SpeedUpWatcher.Create(totalWaitTime, ymd);
                // The dialog is returned only on this path; every other path returns null.
                return ymd;
            }
            else
            {
                // 0. Если нет - дергаем каллбэк и покупаем спидап в Complete
                complete(model);
            }
        }

        return null;
    }
}
