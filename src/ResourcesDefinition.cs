// ResourcesDefinition: the resources section (resources): each resource (essences and items) as an object definition.
using System.Collections.Generic;
using System.Linq;

public class ResourcesDefinition : BaseDefinition
{
    public ResourcesDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Resources = new Dictionary<string, ResourceDefinition>();
        // Every property of the hash becomes one resource, built by the generator under its own
        // id. The concrete type the generator returns decides whether EnumerateEssences picks it
        // later.
        foreach (var id in hash.GetPropertyNames())
            Resources[id] = generator.GenerateDefinition<ResourceDefinition>(id, hash[id]);
    }

    public Dictionary<string, ResourceDefinition> Resources { get; private set; }

    public ResourceDefinition this[string id]
    {
        // An unknown id throws KeyNotFoundException from the dictionary.
        get { return Resources[id]; }
    }

    public IEnumerable<EssenceDefinition> EnumerateEssences()
    {
        return Resources.Values.OfType<EssenceDefinition>();
    }
}
