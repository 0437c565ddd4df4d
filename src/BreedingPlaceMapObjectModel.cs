/// <summary>Map object model of the BreedingPlace kind; its state is the base model's.</summary>
public class BreedingPlaceMapObjectModel : MapObjectModel
{
    public BreedingPlaceMapObjectModel(MapObjectDefinition definition, IServiceContainer container, AJSValue hash) : base(definition, container, hash) { }
}
