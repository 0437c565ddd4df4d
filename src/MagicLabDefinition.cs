/// <summary>
/// Map object definition that reads min_spray_level as an integer into MinSparyLevel during
/// construction.
/// </summary>
public class MagicLabDefinition : MapObjectDefinition
{
    public MagicLabDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        MinSparyLevel = hash["min_spray_level"].AsInt;
    }

    public int MinSparyLevel { get; private set; }
}
