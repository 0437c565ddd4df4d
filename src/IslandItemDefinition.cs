// IslandItemDefinition: an item placed on an island (map_items.<island>.items[]).
public class IslandItemDefinition : BaseDefinition
{
    public IslandItemDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        ItemType = hash.HasProperty("type_id") ? hash["type_id"].AsString : null;
        X = hash["x"].IsNull ? 0 : hash["x"].AsInt;
        Y = hash["y"].IsNull ? 0 : hash["y"].AsInt;
    }

    public string ItemType { get; private set; }
    public int X { get; private set; }
    public int Y { get; private set; }
    /// <summary>Set by Definitions once every item is loaded.</summary>
    public MapObjectDefinition Definition { get; set; }
}
