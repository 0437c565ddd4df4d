// Stand-in for the game's missing MarketTabData: one tab of a shop category, its filter id (as MarketCategoriesFilters names them) and the items it lists; the shop may narrow Items.
public class MarketTabData
{
	public MarketTabData(string filterId, BaseDefinition[] items)
	{
		FilterId = filterId;
		Items = items;
	}

	public string FilterId { get; private set; }

	public BaseDefinition[] Items { get; set; }
}
