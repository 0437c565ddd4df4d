// Map object types: the map_item_type names of the map's one-of-a-kind buildings.
public static class MapObjectTypes
{
    public const string Nursery = "nursery";
}
