// SimpleResourceDefinition: one entry of SimpleResourcesDefinition, by its id.
public class SimpleResourceDefinition : ObjectDefinition
{
    public SimpleResourceDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
    }
}
