// ArmorTableDefinition: the armor section (armor): each armor as an object definition.
using System.Collections.Generic;

public class ArmorTableDefinition : BaseDefinition
{
    public ArmorTableDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Armors = new Dictionary<string, ArmorDefinition>();
        // Each top-level key becomes an armor id, and its value is generated as an
        // ArmorDefinition. An empty section gives an empty table.
        foreach (var id in hash.GetPropertyNames())
            Armors[id] = generator.GenerateDefinition<ArmorDefinition>(id, hash[id]);
    }

    public Dictionary<string, ArmorDefinition> Armors { get; private set; }

    public IEnumerable<string> ArmorIds
    {
        get { return Armors.Keys; }
    }

    public ArmorDefinition GetArmor(string id)
    {
        // Uses the dictionary indexer, so an unknown id throws KeyNotFoundException instead of
        // returning null.
        return Armors[id];
    }
}
