/// <summary>
/// Reasons for a stream post, covering resources, fights, leagues, tournaments, breeding, gifts,
/// dragons, food, essence, quests, levels, achievements, buildings, obstacles, skills, token counts
/// and wishes.
/// </summary>
public enum StreamReason {
    GET_RESOURCE,
    WIN_FIGHT,
    COMPLETE_LEAGUE,
    COMPLETE_TOURNAMENT,
    COMPLETE_BREEDING,
    SEND_GIFT,
    GET_DRAGON,
    UPGRADE_DRAGON,
    GET_FOOD,
    GET_ESSENCE,
    COMPLETE_DRAGON_QUEST,
    UP_LEVEL,
    COMPLETE_QUEST,
    GET_ACHIEVEMENT,
    BUY_BUILDING,
    COMPLETE_BUILDING,
    CLEAR_OBSTACLE,
    LEARN_SKILL,
    STREAM_TOKENS_COUNT,
    STREAM_DRAGON_TOKENS_COUNT,
    SEND_WISH
}
