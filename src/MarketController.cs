// Shop controller (IMarketController): price checks against the player's balances, the not-enough-currency and yes/no dialogs, buying a shop item (a map item goes to the map's buy tool, an egg to the nursery, an in-app item to BuyWealth, a pack to the packs dialog) and upgrades.
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Common;
using Common.Models;

public class MarketController : ServiceBase, IMarketController
{
	private static MarketController _instance;

	private IDataCenter _dataCenter;
	private ToolManager _toolManager;
	private MapView _mapView;
	private GameCamera _gameCamera;
	private MarketDataWrapper _data;

	public static MarketController I
	{
		get { return _instance; }
	}

	/// <summary>Made once the map is up; also serves Use&lt;IMarketController&gt;().</summary>
	public static void Init(IDataCenter dataCenter, ToolManager toolManager, MapView mapView, GameCamera gameCamera)
	{
		_instance = new MarketController();
		_instance._dataCenter = dataCenter;
		_instance._toolManager = toolManager;
		_instance._mapView = mapView;
		_instance._gameCamera = gameCamera;
		_instance._data = new MarketDataWrapper();
		_instance._data.Init(dataCenter.Definitions, (PlayerModel)dataCenter.PlayerModel);
#pragma warning disable 618
		Locator.Container.RegisterInstance<IMarketController>(_instance);
#pragma warning restore 618
	}

	/// <summary>A yes/no dialog: yes runs confirm, no (and, with closeAsCancel, closing) runs cancel.</summary>
	public static DialogYesNoMediator CreateYesNoDialog(Action confirm, Action cancel, bool closeAsCancel)
	{
		DialogYesNoMediator dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>();
		dialog.CloseAsCancel = closeAsCancel;
		if (confirm != null)
			dialog.OnConfirm += dontAsk => confirm();
		if (cancel != null)
			dialog.OnCancel += cancel;
		return dialog;
	}

	public event Action CloseDialog;
	// No call of this version's controller opens the shop at a tab: these never fire.
	public event Action<string, string, string> ChangeShopTab { add { } remove { } }
	public event Action BuyBegin;
	public event Action<BaseDefinition> BuyEnd;
	public event Action MarketOpened { add { } remove { } }

	public List<string> MarketElementsTypeIds
	{
		get { return _data.mMarketElementsTypeIds; }
	}

	public Dictionary<string, List<string>> ItemsTypeIdsByCategory
	{
		get { return _data.mItemsTypeIdsByCategory; }
	}

	public void BuyItem(string typeId)
	{
		BuyItem(_dataCenter.Definitions.GetDefinition(typeId), false);
	}

	public void BuyItem(BaseDefinition productDef, bool needConfirmGameBalance = false)
	{
		if (BuyBegin != null)
			BuyBegin();
		MarketMobileItemDefinition mobileItem = productDef as MarketMobileItemDefinition;
		if (mobileItem != null)
		{
			IBuyWealth buyWealth = _dataCenter.BuyWealthHandler;
			Action<IBuyWealth> finished = null;
			finished = w =>
			{
				buyWealth.OnFinished -= finished;
				OnBought(productDef);
			};
			buyWealth.OnFinished += finished;
			buyWealth.Buy(productDef.TypeId);
			return;
		}
		PackDefinition pack = productDef as PackDefinition;
		if (pack != null)
		{
			GuiManager.I.ShowDialog<DialogPacksMediator>().Init(pack.TypeId);
			return;
		}
		GameCurrency cost = _dataCenter.Definitions.GetMapItemBuyCost(productDef.TypeId).CostValue;
		Action buy = () => PlaceOnMap((ObjectDefinition)productDef, cost.RealBalance > 0);
		if (productDef is DragonDefinition)
			buy = () => PlaceEgg(productDef);
		if (needConfirmGameBalance && cost.GameBalance > 0 && cost.RealBalance == 0 && IsEnough(cost))
		{
			DialogYesNoMediator dialog = CreateYesNoDialog(buy, null, false);
			dialog.InitYesNo(Locale.Get("market_buy_title"), Locale.Get(((ObjectDefinition)productDef).Name), null, cost, null, false);
			return;
		}
		CheckPrice(cost, buy, null, null);
	}

	// The map's buy tool places the item (in gems when the price shown is in gems, as during a sale), confirmed on the
	// place screen; the shared logic takes the price when it is placed.
	private void PlaceOnMap(ObjectDefinition definition, bool forRealBalance)
	{
		if (CloseDialog != null)
			CloseDialog();
		AToolBase tool = _toolManager.SwitchTool("buy");
		((BuyTool)tool).BuyForRealBalance = forRealBalance;
		_toolManager.SetTarget(definition);
		GuiManager.I.ShowScreen<ScreenPlaceMapObjectMediator>().Init(ToolButton.CONFIRM | ToolButton.CANCEL | ToolButton.ROTATE, definition);
		Action<bool> done = null;
		// The tool manager has gone back to its default tool by the time the tool reports.
		done = placed =>
		{
			tool.OnToolDone -= done;
			if (placed)
				OnBought(definition);
		};
		tool.OnToolDone += done;
	}

	// An egg goes to the nursery (the helper offers the nursery's upgrade when it is full); the shared logic takes the price.
	private void PlaceEgg(BaseDefinition egg)
	{
		if (CloseDialog != null)
			CloseDialog();
		int nurseryId = _mapView.GetView(MapObjectTypes.Nursery).Model.ItemId;
		new GetEggHelper(_mapView, _gameCamera).PlaceEgg(() =>
		{
			if (SharedLogicCommands.BuyEgg(egg.TypeId, nurseryId))
				OnBought(egg);
		});
	}

	private void OnBought(BaseDefinition definition)
	{
		if (BuyEnd != null)
			BuyEnd(definition);
	}

	/// <summary>Offers to finish the island's building at once for gems (the next state, bought through the shared logic).</summary>
	public void TrySpeedUpIsland(IslandObjectModel model)
	{
		DialogYesNoMediator dialog = CreateYesNoDialog(() => SharedLogicCommands.BuyNextState(model.ItemId, model.StateId + 1, model.TypeId), null, false);
		dialog.InitYesNo(Locale.Get("speed_up_title"), Locale.Get("speed_up_island"));
	}

	/// <summary>The item has an upgrade and is not busy upgrading or working.</summary>
	public bool CanUpgrade(IMapObjectModel model)
	{
		return model.IsInUpgradableState();
	}

	/// <summary>Asks first; with enough of the upgrade's price the map's upgrade tool takes the item's view.</summary>
	public void InitUpgrade(IMapObjectModel model, Action onSuccess, string dialogYesNoText = null, Action onCancel = null)
	{
		GameCurrency cost = model.Definition.UpgradeTypeDef.BuyCost;
		Action upgrade = () =>
		{
			if (CloseDialog != null)
				CloseDialog();
			_toolManager.SwitchTool("upgrade");
			_toolManager.SetTarget(_mapView.GetView(model.ItemId));
			if (onSuccess != null)
				onSuccess();
		};
		DialogYesNoMediator dialog = CreateYesNoDialog(() => CheckPrice(cost, upgrade, null, null, true, true, onCancel), onCancel, true);
		dialog.InitYesNo(Locale.Get("upgrade_title"), Locale.Get(dialogYesNoText ?? "upgrade_message"), null, cost, null, false);
	}

	public void InitUpgrade(GameCurrency buyDefinition, GameCurrency sellDefinition, List<string> upgradeBonuses,
		string dialogYesNoText, Action<GameCurrency> onConfirm, Action onCancel = null)
	{
		DialogYesNoMediator dialog = CreateYesNoDialog(() => CheckPrice(buyDefinition, () => onConfirm(buyDefinition), null, onCancel), onCancel, true);
		string bonuses = upgradeBonuses == null ? string.Empty : string.Join("\n", upgradeBonuses.Select(b => Locale.Get(b)).ToArray());
		dialog.InitYesNo(Locale.Get("upgrade_title"), Locale.Get(dialogYesNoText), bonuses, buyDefinition, null, false);
	}

	/// <summary>
	/// Enough of every currency in the cost: success runs. Otherwise the not-enough-currency dialog opens: its yes
	/// runs confirm and opens the shop, its no runs close and onCancel.
	/// </summary>
	public void CheckPrice(GameCurrency cost, Action success, Action confirm, Action close, bool backButtonToStage0 = true, bool controlCamera = true, Action onCancel = null)
	{
		if (IsEnough(cost))
		{
			if (success != null)
				success();
			return;
		}
		NotEnoughCurrencyDialog(cost, confirm, () =>
		{
			if (close != null)
				close();
			if (onCancel != null)
				onCancel();
		}, backButtonToStage0, controlCamera);
	}

	/// <summary>Tells what is missing of the cost; yes (after confirm) opens the shop's Treasures at the currency most lacking.</summary>
	public void ShowNotEnoughCurrencyDialog(GameCurrency currency, Action confirm = null, bool backButtonToStage0 = true, bool controlCamera = true)
	{
		NotEnoughCurrencyDialog(currency, confirm, null, backButtonToStage0, controlCamera);
	}

	private void NotEnoughCurrencyDialog(GameCurrency currency, Action confirm, Action cancel, bool backButtonToStage0, bool controlCamera)
	{
		GameCurrency missing = Missing(currency);
		string filter = missing.RealBalance > 0 ? MarketCategoriesFilters.Reals
			: missing.GameBalance > 0 ? MarketCategoriesFilters.Gold : MarketCategoriesFilters.Food;
		DialogYesNoMediator dialog = CreateYesNoDialog(() =>
		{
			if (confirm != null)
				confirm();
			GuiManager.I.ShowDialog<DialogMarketMediatorBase>().Init(MarketCategories.Treasures, filter, null, backButtonToStage0, controlCamera);
		}, cancel, true);
		dialog.InitNotEnoughResource(missing);
	}

	public bool IsEnoughResToBuyDef(ObjectDefinition def)
	{
		return IsEnough(_dataCenter.Definitions.GetMapItemBuyCost(def.TypeId).CostValue);
	}

	private bool IsEnough(GameCurrency cost)
	{
		return Missing(cost).Names.Count == 0;
	}

	// What the player lacks of each currency of the cost (0 where there is enough).
	private GameCurrency Missing(GameCurrency cost)
	{
		IPlayerModel player = _dataCenter.PlayerModel;
		Dictionary<string, long> missing = new Dictionary<string, long>();
		foreach (string name in cost.Names)
		{
			long have = name == GameCurrency.GAME_BALANCE_ID ? player.GameBalance
				: name == GameCurrency.REAL_BALANCE_ID ? player.RealBalance : player.Resources.Get(name);
			missing[name] = Math.Max(0, cost.Get(name) - have);
		}
		return new GameCurrency(missing, true);
	}
}
