// Stand-in for the game's missing MarketCategoryData: one shop category (its id, as MarketCategories names them) and its tabs.
public class MarketCategoryData
{
	public MarketCategoryData(string categoryId, MarketTabData[] tabs)
	{
		CategoryId = categoryId;
		Tabs = tabs;
	}

	public string CategoryId { get; private set; }

	public MarketTabData[] Tabs { get; private set; }
}
