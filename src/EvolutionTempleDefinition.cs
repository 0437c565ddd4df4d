/// <summary>
/// Map object definition whose constructor reads max_evolution_counter from the hash as a required
/// integer.
/// </summary>
public class EvolutionTempleDefinition : MapObjectDefinition
{
    public EvolutionTempleDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        MaxEvolutionCounter = hash["max_evolution_counter"].AsInt;
    }

    public int MaxEvolutionCounter { get; private set; }
}
