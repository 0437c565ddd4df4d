// MarketTabData: one tab of a shop category, its filter id (as MarketCategoriesFilters names them) and the items it lists; the shop may narrow Items.
public class MarketTabData
{
	public MarketTabData(string filterId, BaseDefinition[] items)
	{
		FilterId = filterId;
		Items = items;
	}

	public string FilterId { get; private set; }

	public BaseDefinition[] Items { get; set; }

	/// <summary>The locale key of its name.</summary>
	public string Name
	{
		get { return "market_tab_" + FilterId; }
	}

	public string IconId
	{
		get { return "icon_tab_" + FilterId; }
	}

	/// <summary>Element tabs show only their icon.</summary>
	public bool HideLabel
	{
		get { return FilterId != MarketCategoriesFilters.All && char.IsDigit(FilterId[0]); }
	}
}
