/// <summary>
/// Nine rarity tiers with ordinals from Undefined at 0 to Mythical at 8.
/// </summary>
public enum Rarity
{
	Undefined,
	Common,
	Uncommon,
	Rare,
	Magnificent,
	Unique,
	Epic,
	Legendary,
	Mythical,
}
