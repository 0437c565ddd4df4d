/*
 * Kinds of reward, each mapped by JsonValue to its serialized string. For example, EXPERIENCE is
 * written as "xp" and REAL_BALANCE as "real_balance".
 */
using Common.Models;

public enum RewardType {
    [JsonValue("xp")]
    EXPERIENCE,
    [JsonValue("game_balance")]
    GAME_BALANCE,
    [JsonValue("real_balance")]
    REAL_BALANCE,
    [JsonValue("food")]
    FOOD,
    [JsonValue("item")]
    ITEM,
    [JsonValue("essence")]
    ESSENCE,
    [JsonValue("energy")]
    ENERGY,
    [JsonValue("battle_points")]
    BATTLE_POINTS,
    [JsonValue("books")]
    BOOKS,
    [JsonValue("material")]
    MATERIAL,
}
