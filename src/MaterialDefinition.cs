// Stand-in for the game's MaterialDefinition: a resource that is a crafting material rather than an essence.
public class MaterialDefinition : ResourceDefinition
{
    public MaterialDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
    }
}
