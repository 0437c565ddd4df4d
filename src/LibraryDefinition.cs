/// <summary>
/// A map object that also needs min_enhance_level in its hash, read as an int during construction.
/// </summary>
public class LibraryDefinition : MapObjectDefinition
{

    public LibraryDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        MinEnhanceLevel = hash["min_enhance_level"].AsInt;
    }

    public int MinEnhanceLevel { get; private set; }
}
