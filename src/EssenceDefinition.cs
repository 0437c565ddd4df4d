// EssenceDefinition: a resource that is the essence of one or more elements (mask "elements").
public class EssenceDefinition : ResourceDefinition
{
    public EssenceDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Elements = hash.HasProperty("elements") ? hash["elements"].AsInt : 0;
    }

    public int Elements { get; private set; }
}
