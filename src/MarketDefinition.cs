// Stand-in for the game's MarketDefinition section: the market table (market). Nothing on the C# side reads its fields; the shared logic reads the same data from its own copy.
using System.Collections.Generic;

public class MarketDefinition : BaseDefinition
{
    public MarketDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
    }
}
