// Dragon rarity in selection lists: Normal, Rare, Unique in rising order (DragonElementSortingHelper sorts by it).
public enum DragonRarity
{
    Normal,
    Rare,
    Unique
}
