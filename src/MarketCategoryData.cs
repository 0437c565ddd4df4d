// MarketCategoryData: one shop category (its id, as MarketCategories names them) and its tabs.
public class MarketCategoryData
{
	public MarketCategoryData(string categoryId, MarketTabData[] tabs)
	{
		CategoryId = categoryId;
		Tabs = tabs;
	}

	public string CategoryId { get; private set; }

	public MarketTabData[] Tabs { get; private set; }

	/// <summary>The locale key of its name.</summary>
	public string Name
	{
		get { return "market_category_" + CategoryId; }
	}

	public string IconId
	{
		get { return "icon_market_" + CategoryId; }
	}
}
