/// <summary>Map object model of the DLFTrainingCenter kind; its state is the base model's.</summary>
public class DLFTrainingCenterMapObjectModel : MapObjectModel
{
    public DLFTrainingCenterMapObjectModel(MapObjectDefinition definition, IServiceContainer container, AJSValue hash) : base(definition, container, hash) { }
}
