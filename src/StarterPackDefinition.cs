// Stand-in for the game's StarterPackDefinition section: the starter pack event (events.starter_pack). Nothing on the C# side reads its fields; the shared logic reads the same data from its own copy.
using System.Collections.Generic;

public class StarterPackDefinition : BaseDefinition
{
    public StarterPackDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
    }
}
