// Stand-in for the game's GiftsDefinition: the gifts section (gifts). Its fields are read by the views, which are not in the build yet; it keeps the section.
public class GiftsDefinition : BaseDefinition
{
    public GiftsDefinition(string typeId, AJSValue hash, IDefGenerator generator, IServiceContainer container) : base(typeId, hash, generator)
    {
        Data = hash;
    }

    public AJSValue Data { get; private set; }
}
