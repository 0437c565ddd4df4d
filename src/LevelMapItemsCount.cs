// LevelMapItemsCount: the per-level item caps (level_map_items_count): how many of an item a player level allows.
public class LevelMapItemsCount : BaseDefinition
{
    private readonly AJSValue mHash;

    public LevelMapItemsCount(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        mHash = hash;
    }

    /// <summary>The cap of the item kind at the level (the last level listed below it counts); 0 when none.</summary>
    public int MaxAmount(string itemKind, int level)
    {
        int amount = 0;
        AJSValue byLevel = mHash[itemKind];
        for (int l = 0; l <= level; l++)
            if (byLevel.HasProperty(l.ToString()))
                amount = byLevel[l.ToString()].AsInt;
        return amount;
    }
}
