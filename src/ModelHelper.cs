// Model helper: holds the boot's map and player the model helpers read.
public static class ModelHelper
{
    public static MapModel Map { get; private set; }
    public static IPlayerModel Player { get; private set; }

    public static void SetData(MapModel map, IPlayerModel player)
    {
        Map = map;
        Player = player;
    }
}
