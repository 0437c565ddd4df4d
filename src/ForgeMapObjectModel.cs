/// <summary>Map object model of the Forge kind; its state is the base model's.</summary>
public class ForgeMapObjectModel : MapObjectModel
{
    public ForgeMapObjectModel(MapObjectDefinition definition, IServiceContainer container, AJSValue hash) : base(definition, container, hash) { }
}
