// DragonElementFromModel: an owned dragon as an entry of the dragon selection dialog, its availability given by the selection's filter and its perks by the perk type asked for.
public class DragonElementFromModel : DragonModelData1, IDragonElementData
{
    private readonly string mPerkType;

    public DragonElementFromModel(DragonObjectModel dragon, IDragonSelectionFilter filter, string perkType, bool checkAvailability)
        : base(dragon, Locator.GlobalModel)
    {
        mPerkType = perkType;
        HasPerksToShow = perkType != null && Helper.CheckPerksToShow(Locator.GlobalModel, dragon, perkType);
        if (checkAvailability)
            Availability = filter.CheckDragon(dragon);
    }

    public new string PerkType
    {
        get { return mPerkType; }
    }

    public new bool HasPerksToShow { get; private set; }

    public new void OnShowPerks()
    {
        GuiManager.I.ShowDialog<DialogPerkInfoMediator>(null, null, ShowMethod.AddFront, null).Init(Dragon, mPerkType);
    }
}
