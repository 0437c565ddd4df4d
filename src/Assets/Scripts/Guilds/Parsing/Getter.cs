/*
 * Untyped accessor delegate that reads a value from the given target object.
 */
namespace Assets.Scripts.Guilds.Parsing
{
    public delegate object Getter(object target);
}
