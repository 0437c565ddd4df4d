/// <summary>A nursery: its eggs are the dragons it holds; an egg fits while there is capacity.</summary>
public class NurseryMapObjectModel : DragonLocationModel
{
    public NurseryMapObjectModel(MapObjectDefinition definition, IServiceContainer container, AJSValue hash) : base(definition, container, hash)
    {
    }

    public bool CanPlaceEgg
    {
        get { return DragonsId.Count < ((NurseryDefinition)Definition).EggCapacity.GetValueOrDefault(); }
    }
}
