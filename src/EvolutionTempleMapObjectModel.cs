/// <summary>The evolution temple: the dragons placed in it evolve.</summary>
public class EvolutionTempleMapObjectModel : DragonLocationModel
{
    public EvolutionTempleMapObjectModel(MapObjectDefinition definition, IServiceContainer container, AJSValue hash) : base(definition, container, hash) { }
}
