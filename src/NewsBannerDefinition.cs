// NewsBannerDefinition: one news banner entry of the definitions, by its id.
public class NewsBannerDefinition : ObjectDefinition
{
    public NewsBannerDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
    }
}
