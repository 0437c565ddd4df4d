/*
 * Market controller covering purchases, upgrades and price checks. Events report purchase start
 * and end, tab changes, opening and closing. Upgrade and price flows take success, confirm and
 * cancel callbacks instead of returning a result, so callers continue inside those callbacks.
 */
using Common.Models;
using System;
using System.Collections.Generic;

public interface IMarketController : IServiceBase, IViewService {

    event Action CloseDialog;

    /// <summary>
    /// Each tab change carries three strings.
    /// </summary>
    event Action<string, string, string> ChangeShopTab;

    event Action BuyBegin;

    event Action<BaseDefinition> BuyEnd;

    event Action MarketOpened;

    List<string> MarketElementsTypeIds { get; }
    Dictionary<string, List<string>> ItemsTypeIdsByCategory { get; }

    void BuyItem(BaseDefinition productDef, bool needConfirmGameBalance = false);

    void BuyItem(string typeId);

    void TrySpeedUpIsland(IslandObjectModel model);

    bool CanUpgrade(IMapObjectModel model);

    void InitUpgrade(IMapObjectModel model, Action onSuccess, string dialogYesNoText = null, Action onCancel = null);
    /// <summary>
    /// Upgrade from explicit buy and sell currencies; onConfirm receives a GameCurrency value.
    /// </summary>
    void InitUpgrade(GameCurrency buyDefinition, GameCurrency sellDefinition,
            List<string> upgradeBonuses, string dialogYesNoText, Action<GameCurrency> onConfirm, Action onCancel = null);

    /// <summary>
    /// The two bool flags default to true and onCancel defaults to null, so a minimal call passes
    /// only cost and the three actions.
    /// </summary>
    void CheckPrice(GameCurrency cost, Action success, Action confirm, Action close, bool backButtonToStage0 = true, bool controlCamera = true, Action onCancel = null);

    void ShowNotEnoughCurrencyDialog(GameCurrency currency, Action confirm = null, bool backButtonToStage0 = true, bool controlCamera = true);

    bool IsEnoughResToBuyDef(ObjectDefinition def);
}
