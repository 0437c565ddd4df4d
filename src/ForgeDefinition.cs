/// <summary>
/// Map object definition that reads an integer capacity and a craft duration modifier; the modifier
/// falls back to 1.0 when the hash has no craft_duration_modifier.
/// </summary>
public class ForgeDefinition : MapObjectDefinition
{
    public ForgeDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Capacity = hash["capacity"].AsInt;
        CraftDurationModifier = hash.HasProperty("craft_duration_modifier") ? hash["craft_duration_modifier"].AsNumber : 1.0;
    }

    public int Capacity { get; private set; }
    public double CraftDurationModifier { get; private set;}
}
