// SimpleResourcesDefinition: the simple resources section (simpleResources): each as an object definition.
using System.Collections.Generic;

/// <summary>
/// Builds one SimpleResourceDefinition per property of the given hash, keyed by the property's
/// name, by asking the generator for each one, and keeps them in Resources for lookup by id.
/// </summary>
public class SimpleResourcesDefinition : BaseDefinition
{
    public SimpleResourcesDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Resources = new Dictionary<string, SimpleResourceDefinition>();
        foreach (var id in hash.GetPropertyNames())
            Resources[id] = generator.GenerateDefinition<SimpleResourceDefinition>(id, hash[id]);
    }

    public Dictionary<string, SimpleResourceDefinition> Resources { get; private set; }
}
