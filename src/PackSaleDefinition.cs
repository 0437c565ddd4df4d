// PackSaleDefinition: the pack sale (events.pack): the packs on offer by player level; Definitions.PacksDefinition is this section.
using System.Collections.Generic;
using System.Linq;

public class PackSaleDefinition : BaseDefinition
{
    public PackSaleDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Packs = new List<PackDefinition>();
        AJSValue packs = hash.HasProperty("packs") ? hash["packs"] : hash;
        foreach (var id in packs.GetPropertyNames())
            if (packs[id].IsObject)
                Packs.Add(generator.GenerateDefinition<PackDefinition>(id, packs[id]));
    }

    public List<PackDefinition> Packs { get; private set; }

    /// <summary>The first pack active now whose level range holds the player's level; null when none.</summary>
    public PackDefinition GetActivePack(int playerLevel)
    {
        double now = TimeProvider.Instance.GetTime() / 1000.0;
        return Packs.FirstOrDefault(p => p.IsActive(now) && playerLevel >= p.MinLevel && (p.MaxLevel == null || playerLevel <= p.MaxLevel));
    }
}
