// MapItemDefinitions: map item type names as the definitions group them (Definitions.MapItemTypes).
public static class MapItemDefinitions
{
    public const string MAGIC_LAB = "magic_lab";
}
