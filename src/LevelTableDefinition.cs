// LevelTableDefinition section: the player level table (levels). Nothing on the C# side reads its fields; the shared logic reads the same data from its own copy.
using System.Collections.Generic;

public class LevelTableDefinition : BaseDefinition
{
    public LevelTableDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
    }
}
