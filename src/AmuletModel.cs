// AmuletModel: one amulet the player holds in the forge (forge.items.<id> of item_type amulet).
public class AmuletModel
{
    public int ItemId { get; set; }
    public string TypeId { get; set; }
    public int Level { get; set; }

    public AmuletDefinition Definition
    {
        get { return Locator.Def.Amulets.GetAmulet(TypeId); }
    }
}
