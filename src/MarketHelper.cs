// Shop helper, the one check MarketDataWrapper calls: whether the shop lists a definition.
public class MarketHelper
{
	/// <summary>
	/// Listed when it belongs to a shop category, is buyable and is not above the player's level (level-locked
	/// items show as soon as they may be bought).
	/// </summary>
	public static bool CheckForShow(IPlayerModel player, ObjectDefinition definition)
	{
		if (definition.Category == null || !definition.Buyable)
			return false;
		return definition.Restrictions == null || (definition.Restrictions.MinAvailableLevel ?? 0) <= player.Level;
	}
}
