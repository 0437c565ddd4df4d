/// <summary>
/// Map object model for obstacles that passes its definition, container and hash straight to
/// MapObjectModel.
/// </summary>
public class ObstacleMapObjectModel : MapObjectModel
{
    public ObstacleMapObjectModel(MapObjectDefinition _definition, IServiceContainer container, AJSValue _hash) : base(_definition, container, _hash) { }
}
