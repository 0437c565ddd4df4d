// ForgeItemTypes: the two kinds of forge item, each a tab of the armory.
public enum ForgeItemTypes
{
    Armor,
    Amulet
}
