/// <summary>
/// Lists which window, if any, to open in the battle scene.
/// </summary>
public enum E_OPEN_BATTLE_SCENE_WINDOW_TYPE
{
	NONE,
	OPEN_LEAGUE,
	OPEN_TOURNAMENT_WINDOW_MAIN_TAB,
	OPEN_TOURNAMENT_WINDOW_ENEMY_TAB,
	OPEN_TOURNAMENT_WINDOW_TOP_USERS_TAB
}
