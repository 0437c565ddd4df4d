/// <summary>
/// Map object definition that adds nothing to its base construction.
/// </summary>
public class GuildHouseDefinition : MapObjectDefinition
{
    public GuildHouseDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator) {}
}
