/// <summary>Map object model of the DragonQuestObstacle kind; its state is the base model's.</summary>
public class DragonQuestObstacleMapObjectModel : DragonObstacleMapObjectModel
{
    public DragonQuestObstacleMapObjectModel(MapObjectDefinition definition, IServiceContainer container, AJSValue hash) : base(definition, container, hash) { }
}
