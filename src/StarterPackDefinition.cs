// StarterPackDefinition section: the starter pack event (events.starter_pack): how many habitat clicks start it (clicks_to_start). The shared logic reads the rest from its own copy.
using System.Collections.Generic;

public class StarterPackDefinition : BaseDefinition
{
    public StarterPackDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        ClicksToStart = hash != null && hash.HasProperty("clicks_to_start") ? hash["clicks_to_start"].AsInt : 0;
    }

    public int ClicksToStart { get; private set; }
}
