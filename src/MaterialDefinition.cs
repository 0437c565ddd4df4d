// MaterialDefinition: a material resource, with the locale keys of its info dialog and where its "go to" button leads ("league" or "tournament").
public class MaterialDefinition : ResourceDefinition
{
    public MaterialDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        GetTitle = hash["name"].AsString;
        GetDescription = hash["description"].AsString;
        GetActionParams = hash.HasProperty("action_params") ? hash["action_params"].AsString : null;
    }

    public string GetTitle { get; private set; }

    public string GetDescription { get; private set; }

    public string GetActionParams { get; private set; }
}
