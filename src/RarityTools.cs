// Rarity helper: reads a rarity name from the definitions.
using System;

public static class RarityTools
{
    /// <summary>The rarity named (any case, "rare" or "Rare"); Undefined for an unknown or empty name.</summary>
    public static Rarity FromString(string name)
    {
        Rarity rarity;
        if (string.IsNullOrEmpty(name) || !Enum.TryParse(name, true, out rarity))
            return Rarity.Undefined;
        return rarity;
    }
}
