// Map model query: holds the boot's map, game objects and definitions that
// model queries read.
public static class ObjectModelQuery
{
    public static MapModel Map { get; private set; }
    public static GameObjectsModel GameObjects { get; private set; }
    public static Definitions Definitions { get; private set; }

    public static void SetData(MapModel map, GameObjectsModel gameObjects, Definitions definitions)
    {
        Map = map;
        GameObjects = gameObjects;
        Definitions = definitions;
    }
}
