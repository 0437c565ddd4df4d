// ArchipelagoDefinition: an archipelago (archipelagos.<id>): the islands it holds.
using System.Collections.Generic;

public class ArchipelagoDefinition : BaseDefinition, IArchipelagoDefinition
{
    public ArchipelagoDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Islands = new List<string>();
        if (hash.HasProperty("islands"))
            foreach (var island in hash["islands"].ToList())
                Islands.Add(island.AsString);
    }

    public List<string> Islands { get; private set; }

    /// <summary>True when the island definition is one of this archipelago's islands.</summary>
    public bool Contains(IDefinition island)
    {
        return island != null && Islands.Contains(island.TypeId);
    }
}
