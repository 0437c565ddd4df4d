/*
 * Event kinds with lowercase snake_case names such as starter_pack; claw is the zero default.
 */
namespace GameData.Definitions.EventManager
{
    public enum EventTypes
    {
        claw,
        market,
        pack,
        starter_pack,
        library_boost
    }
}
