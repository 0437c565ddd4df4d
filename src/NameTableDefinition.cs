// Stand-in for the game's NameTableDefinition section: the dragon name table (names). Nothing on the C# side reads its fields; the shared logic reads the same data from its own copy.
using System.Collections.Generic;

public class NameTableDefinition : BaseDefinition
{
    public NameTableDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
    }
}
