// ViewStateDefinition: one view state of a map item (its view_states list): the art to show.
public class ViewStateDefinition : BaseDefinition
{
    public ViewStateDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Uri = hash.IsString ? hash.AsString : hash["uri"].AsString;
    }

    public string Uri { get; private set; }
}
