/// <summary>
/// Nine player event kinds from LEVEL to MAX_ENERGY; LEVEL is the zero default.
/// </summary>
public enum PlayerEventType
{
	LEVEL,
	EXPERIENCE,
	FOOD,
	GAME_BALANCE,
	REAL_BALANCE,
	ESSENCES,
	BATTLE,
	ENERGY,
	MAX_ENERGY,
}
