// ResourceDefinition: one entry of ResourcesDefinition, by its id.
public class ResourceDefinition : ObjectDefinition
{
    public ResourceDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
    }
}
