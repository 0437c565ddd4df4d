/// <summary>
/// Identifies which account source an id comes from. Every value is set explicitly, with NONE kept
/// apart at 99.
/// </summary>
public enum IdType {
    GAME_CENTER = 1,
    DEVICE_ID = 2,
    FACEBOOK = 3,
    DRAGONS_WORLD = 4,
    NONE = 99
}
