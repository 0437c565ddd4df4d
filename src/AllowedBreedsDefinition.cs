// AllowedBreedsDefinition section: the allowed breed pairs (allowed_breeds). Nothing on the C# side reads its fields; the shared logic reads the same data from its own copy.
using System.Collections.Generic;

public class AllowedBreedsDefinition : BaseDefinition
{
    public AllowedBreedsDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
    }
}
