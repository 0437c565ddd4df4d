// What the battle scene opens first when it starts.
public enum EventOnBattleSceneStart
{
    NONE,
    OPEN_LEAGUE,
    OPEN_TOURNAMENT_WINDOW_MAIN_TAB,
    OPEN_TOURNAMENT_WINDOW_ENEMY_TAB,
    OPEN_TOURNAMENT_WINDOW_TOP_USERS_TAB
}
