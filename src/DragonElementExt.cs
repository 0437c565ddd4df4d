/*
 * Extension checks on dragon element data: Busy is true for any availability except Available, and
 * each level check compares the level with its own minimum from DragonElementSortingHelper.
 */
using Scripts.Gui.Dialog.Wrappers;

public static class DragonElementExt
{
	public static bool Busy(this IDragonElementData data)
	{
		return data.Availability != DragonAvailability.Available;
	}

	/// <summary>
	/// True only when the level is strictly below the minimum, so a level equal to it gives false.
	/// </summary>
	public static bool LevelMatchForBreed(this IDragonElementData data)
	{
		return data.Level < DragonElementSortingHelper.MIN_BREED_LEVEL;
	}

	public static bool LevelMatchForSpray(this IDragonElementData data)
	{
		return data.Level < DragonElementSortingHelper.MIN_SPRAY_LEVEL;
	}

	public static bool LevelMatchForTrayning(this IDragonElementData data)
	{
		return data.Level < DragonElementSortingHelper.MIN_TRAINING_LEVEL;
	}

	public static bool LevelMatchForEvolution(this IDragonElementData data)
	{
		return data.Level < DragonElementSortingHelper.MIN_EVOLUTION_LEVEL;
	}

	public static bool LevelMatchForBattle(this IDragonElementData data)
	{
		return data.Level < DragonElementSortingHelper.MIN_BATTLE_LEVEL;
	}

}
