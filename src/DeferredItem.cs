// DeferredItem: one entry of player.item_storage.items ({item_type, type_id}), a reward kept for later.
public class DeferredItem
{
    public DeferredItem(int id, AJSValue value)
    {
        Id = id;
        ItemType = value["item_type"].AsString;
        TypeId = value["type_id"].AsString;
    }

    public int Id { get; private set; }
    public string ItemType { get; private set; }
    public string TypeId { get; private set; }
}
