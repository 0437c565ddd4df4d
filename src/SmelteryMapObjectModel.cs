/// <summary>
/// Map object model for a smeltery whose HandleContextEvent override only forwards the split
/// property name and value to the base handler.
/// </summary>
public class SmelteryMapObjectModel : MapObjectModel
{
    public SmelteryMapObjectModel(MapObjectDefinition definition, IServiceContainer container, AJSValue hash) : base(definition, container, hash) { }

    public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
    {
        base.HandleContextEvent(splitPropertyName, propertyValue);
    }
}
