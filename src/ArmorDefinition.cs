// Stand-in for the game's ArmorDefinition: one entry of ArmorTableDefinition, by its id.
public class ArmorDefinition : ObjectDefinition
{
    public ArmorDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
    }
}
