/// <summary>
/// Dragon location definition that adds max cash and element type; the base constructor parses
/// dragon_capacity first, then this class's own Parse reads both integers.
/// </summary>
public class HabitatDefinition : DragonLocationDefinition
{
    public HabitatDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Parse(hash);
    }
    
    public int MaxCash { get; private set; }
    public int ElementType { get; private set; }
    
    private void Parse(AJSValue hash) 
    {
        MaxCash = hash["max_cash"].AsInt;
        this.ElementType = hash["element_type"].AsInt;
    }
}
