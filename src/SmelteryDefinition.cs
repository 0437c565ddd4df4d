/// <summary>
/// Map object definition with no fields beyond its base definition.
/// </summary>
public class SmelteryDefinition : MapObjectDefinition
{
    public SmelteryDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator) {}
}
