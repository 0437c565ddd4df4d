// AmuletDefinition: one entry of AmuletTableDefinition, by its id.
public class AmuletDefinition : ObjectDefinition
{
    public AmuletDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
    }
}
