/// <summary>
/// Storage map object built as a DragonLocationModel, passing its definition, container and hash
/// straight to that base.
/// </summary>
public class StorageMapObjectModel : DragonLocationModel
{
    public StorageMapObjectModel(MapObjectDefinition _definition, IServiceContainer container, AJSValue _hash) : base(_definition, container, _hash) { }
}
