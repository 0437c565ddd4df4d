// Shop contents (IMarketInitializer): the categories (Constants.MarketCategories and Treasures) with an "all" tab and, for eggs, one tab per element mask (for Treasures, one per currency by the item's filter), built from the definitions the shop lists and, in Treasures, the market's in-app items; it also puts the shop's services in the container.
using System.Collections.Generic;
using System.Linq;
using Common.Models;

public class MarketInitializer : ServiceBase, IMarketInitializer
{
	private static MarketInitializer _instance;

	private IDataCenter _dataCenter;
	private MarketCategoryData[] _data;

	public static MarketInitializer Instance
	{
		get { return _instance ?? (_instance = new MarketInitializer()); }
	}

	/// <summary>Built at the first read after Init, Clear or an override change (in-app amounts at the player's level then).</summary>
	public MarketCategoryData[] Data
	{
		get { return _data ?? (_data = Build()); }
	}

	public void Init(IDataCenter dataCenter)
	{
		_dataCenter = dataCenter;
		IServiceContainer container = Locator.Container;
#pragma warning disable 618
		container.RegisterInstance<IMarketInitializer>(this);
#pragma warning restore 618
		if (!container.IsRegistred<IMarketNewLabelHandler>())
			container.RegisterType<IMarketNewLabelHandler, MarketNewLabelHandler>();
		_data = null;
	}

	public void Clear()
	{
		_data = null;
	}

	public void UpdateMapOverrideItems()
	{
		_data = null;
	}

	/// <summary>Cheapest first (gems count above gold), then by type id; the order is changed in place.</summary>
	public void Resort(BaseDefinition[] items)
	{
		BaseDefinition[] sorted = items.OrderBy(d => Price(d).RealBalance).ThenBy(d => Price(d).GameBalance).ThenBy(d => d.TypeId).ToArray();
		sorted.CopyTo(items, 0);
	}

	/// <summary>For each object of the tab: No when the player may buy it now, else why not.</summary>
	public Dictionary<ObjectDefinition, DisableCode> GetItemsAvailabilityFrom(string categoryId, string filterId)
	{
		MarketTabData tab = Data.First(c => c.CategoryId == categoryId).Tabs.First(t => t.FilterId == filterId);
		Dictionary<ObjectDefinition, DisableCode> result = new Dictionary<ObjectDefinition, DisableCode>();
		foreach (ObjectDefinition item in tab.Items.OfType<ObjectDefinition>())
		{
			DisableCode code = DisableCode.No;
			if (!_dataCenter.Definitions.IsBuyable(item.TypeId))
				code = DisableCode.NotAvailable;
			else if (_dataCenter.Definitions.IsDefMinLevelRestrict(item) > _dataCenter.PlayerModel.Level)
				code = DisableCode.Level;
			result[item] = code;
		}
		return result;
	}

	private GameCurrency Price(BaseDefinition definition)
	{
		return definition is ObjectDefinition ? _dataCenter.Definitions.GetMapItemBuyCost(definition.TypeId).CostValue : GameCurrency.ZeroCost;
	}

	// The market's in-app items whose product the store table holds, priced for the player's level.
	private IEnumerable<BaseDefinition> InAppItems()
	{
		Definitions definitions = _dataCenter.Definitions;
		return definitions.Market.Wealth.Values.Where(w => definitions.ProductsTable[w.TypeId] != null)
			.Select(w => (BaseDefinition)new MarketMobileItemDefinition(null, w, 0, (DataCenter)_dataCenter));
	}

	private MarketCategoryData[] Build()
	{
		List<MarketCategoryData> categories = new List<MarketCategoryData>();
		ObjectDefinition[] listed = _dataCenter.Definitions.Defs.OfType<ObjectDefinition>()
			.Where(d => MarketHelper.CheckForShow(_dataCenter.PlayerModel, d)).ToArray();
		foreach (string categoryId in Constants.MarketCategories.Concat(new[] { MarketCategories.Treasures }))
		{
			BaseDefinition[] items = listed.Where(d => d.Category == categoryId).ToArray<BaseDefinition>();
			if (categoryId == MarketCategories.Treasures)
				items = items.Concat(InAppItems()).ToArray();
			List<MarketTabData> tabs = new List<MarketTabData> { new MarketTabData(MarketCategoriesFilters.All, items) };
			if (categoryId == MarketCategories.Dragons)
				foreach (IGrouping<int, DragonDefinition> element in items.OfType<DragonDefinition>().GroupBy(d => d.ElementTypes).OrderBy(g => g.Key))
					tabs.Add(new MarketTabData(MarketCategoriesFilters.ToFilter(element.Key), element.ToArray()));
			if (categoryId == MarketCategories.Treasures)
				foreach (string currency in new[] { MarketCategoriesFilters.Gold, MarketCategoriesFilters.Reals, MarketCategoriesFilters.Food })
					tabs.Add(new MarketTabData(currency, items.Where(d => d.Filter == currency).ToArray()));
			categories.Add(new MarketCategoryData(categoryId, tabs.ToArray()));
		}
		return categories.ToArray();
	}
}
