// StreamPost: one social share post (sharing_settings.sharing_settings_data.<reason>). Its fields are read by the views, which are not in the build yet; it keeps the section.
public class StreamPost : BaseDefinition
{
    public StreamPost(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Post = hash;
    }

    public AJSValue Post { get; private set; }
}
