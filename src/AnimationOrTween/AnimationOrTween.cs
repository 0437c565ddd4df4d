/*
 * Defines signed enums for direction and disabling, each with values -1, 0 and 1, where 0 is
 * Toggle or DoNotDisable.
 */
namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
