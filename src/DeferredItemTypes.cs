// Kinds of items kept in player.item_storage (their item_type): the one the views tell apart.
public static class DeferredItemTypes
{
    /// <summary>Armour the dragons wear, stored when the forge is full.</summary>
    public const string EQUIPMENT_ITEM = "armor";
}
