// DLFRareBasePowerTableDefinitions: the rarity power table (dlf.rare_power_defs), by rarity id.
using System.Collections.Generic;

public class DLFRareBasePowerTableDefinitions : BaseDefinition
{
    public DLFRareBasePowerTableDefinitions(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        RarePowers = new Dictionary<int, DLFRareBasePowerDefinition>();
        // Each property name of hash is parsed with int.Parse as the rarity id, so a non-numeric
        // name throws here. Only modifier_damage is kept, narrowed to float. Names such as "1" and
        // "01" land on the same key, and one overwrites the other.
        foreach (var id in hash.GetPropertyNames())
            RarePowers[int.Parse(id)] = new DLFRareBasePowerDefinition { modifier_damage = (float)hash[id]["modifier_damage"].AsNumber };
    }

    public Dictionary<int, DLFRareBasePowerDefinition> RarePowers { get; private set; }
}
