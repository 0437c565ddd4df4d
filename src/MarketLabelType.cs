/// <summary>
/// Six market label kinds, from New to GreatDeal, with New as the zero default.
/// </summary>
public enum MarketLabelType
{
	New,
	Limited,
	Popular,
	Sale,
	BestDeal,
	GreatDeal,
}
