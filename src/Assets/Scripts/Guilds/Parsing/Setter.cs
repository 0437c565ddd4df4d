/*
 * Untyped accessor delegate that writes a value onto the given target object.
 */
namespace Assets.Scripts.Guilds.Parsing
{
    public delegate void Setter(object target, object value);
}
