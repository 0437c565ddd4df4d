/// <summary>
/// Dragon location definition with no fields of its own beyond the inherited dragon capacity.
/// </summary>
public class StorageDefinition : DragonLocationDefinition
{
    public StorageDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator) {}
}
