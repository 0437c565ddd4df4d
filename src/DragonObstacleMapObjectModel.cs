/// <summary>Map object model of the DragonObstacle kind; its state is the base model's.</summary>
public class DragonObstacleMapObjectModel : DragonLocationModel
{
    public DragonObstacleMapObjectModel(MapObjectDefinition definition, IServiceContainer container, AJSValue hash) : base(definition, container, hash) { }
}
