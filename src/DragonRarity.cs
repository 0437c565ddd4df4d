// Stand-in for the game's missing DragonRarity: the rarity band a dragon list shows (from the definition's rarity).
public enum DragonRarity
{
	Normal,
	Rare,
	Unique
}
