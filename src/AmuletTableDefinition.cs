// AmuletTableDefinition: the amulets section (amulets): each amulet as an object definition.
using System.Collections.Generic;

public class AmuletTableDefinition : BaseDefinition
{
    public AmuletTableDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Amulets = new Dictionary<string, AmuletDefinition>();
        // Each top-level key becomes an amulet id, and its value is generated as an
        // AmuletDefinition. An empty section gives an empty table.
        foreach (var id in hash.GetPropertyNames())
            Amulets[id] = generator.GenerateDefinition<AmuletDefinition>(id, hash[id]);
    }

    public Dictionary<string, AmuletDefinition> Amulets { get; private set; }

    public IEnumerable<string> AmuletIds
    {
        get { return Amulets.Keys; }
    }

    public AmuletDefinition GetAmulet(string id)
    {
        // Uses the dictionary indexer, so an unknown id throws KeyNotFoundException instead of
        // returning null.
        return Amulets[id];
    }
}
