// Armory list entry: a recipe (an armour or amulet definition) or an item the forge holds (its model).
public class ForgeItem
{
    public ForgeItem(ForgeItemTypes type, ObjectDefinition definition, object model = null)
    {
        Type = type;
        Definition = definition;
        Model = model;
    }

    public ForgeItemTypes Type { get; private set; }
    public ObjectDefinition Definition { get; private set; }
    /// <summary>The ArmorModel or AmuletModel held; null for a recipe.</summary>
    public object Model { get; private set; }

    /// <summary>The armour's element types; 0 for an amulet.</summary>
    public int Elements
    {
        get
        {
            var armor = Definition as ArmorDefinition;
            return armor == null ? 0 : armor.Elements;
        }
    }
}
