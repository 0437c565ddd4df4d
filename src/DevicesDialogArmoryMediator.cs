/*
 * Sets up the armory dialog in one of three modes: crafting, storage, or picking armor for a
 * dragon. Each Init method sets the locale keys and mode, builds a mode-specific strategy for the
 * item type, adds Armor and Amulet tabs, sizes the list, and then calls InitCommon. Changing tabs
 * does not reuse this dialog. The handler opens a new DialogArmoryMediator in front, initializes
 * it for the other type and closes this one. Sizing must come after the strategy is built, because
 * both size methods write to mStrategy.
 */
using UnityEngine;

public class DevicesDialogArmoryMediator : DialogArmoryMediator
{
    /// <summary>
    /// Layout values per mode: border height, grid cell width and height, and the container's Y
    /// offset. Craft mode is taller (490 and 448) than storage (440 and 410) and sits higher (-74
    /// versus -100).
    /// </summary>
    private const int CRAFT_ITEMS_CONTAINER_SIZE = 490;
    private const int STORAGE_ITEMS_CONTAINER_SIZE = 440;
    private const int CRAFT_ITEMS_CONTAINER_Y = -74;
    private const int STORAGE_ITEMS_CONTAINER_Y = -100;
    private const int CRAFT_ITEMS_WIDTH = 250;
    private const int CRAFT_ITEMS_HEIGHT = 448;
    private const int STORAGE_ITEMS_WIDTH = 250;
    private const int STORAGE_ITEMS_HEIGHT = 410;

    /// <summary>
    /// Only InitCraft touches this panel, and it hides it.
    /// </summary>
    [SerializeField]
    private UIPanel mCapacityPanel;

    public override DialogArmoryMediator InitCraft(ForgeMapObjectModel forge, ForgeItemTypes type, int selectedElement = 0, bool deactivateOtherTabs = false, ForgeItemPicker picker = null, ForgeItemFilter filter = null)
    {
        SetLocaleKeys(CRAFT_HEADER, CRAFT_INFO_LOCALE);
        mMode = Mode.Craft;
        // The tab handlers below read mForge, not the parameter, when they reopen the dialog.
        mForge = forge;

        // Only Armor and Amulet get a strategy here; any other type leaves mStrategy as it was.
        switch (type)
        {
            case ForgeItemTypes.Armor:
                mStrategy = new CraftArmoryStrategy(mDataCenter, this, mForge, picker, filter);
                break;
            case ForgeItemTypes.Amulet:
                mStrategy = new CraftAmuletStrategy(mDataCenter, this, mForge, picker, filter);
                break;
        }

        ArmorTab = mCraftTabs.CreateTab();
        ArmorTab.SetLabel(Locale.Instance.GetString("armor_create"));
        mCraftTabs.AddTab(ArmorTab, ForgeItemTypes.Armor.ToString());

        AmuletTab = mCraftTabs.CreateTab();
        AmuletTab.SetLabel(Locale.Instance.GetString("amulet_create"));
        mCraftTabs.AddTab(AmuletTab, ForgeItemTypes.Amulet.ToString());

        mCraftTabs.Init();
        // The handlers are attached after this selection, so this call cannot trigger them.
        mCraftTabs.SelectTab(type.ToString());

        // The new dialog gets only the forge and type. The picker, filter, selectedElement and
        // deactivateOtherTabs fall back to their defaults.
        ArmorTab.onChangeHandler += delegate
        {
            var dialog = GuiManager.I.ShowDialog<DialogArmoryMediator>(null, null, ShowMethod.AddFront);
            dialog.InitCraft(mForge, ForgeItemTypes.Armor);
            Close();
        };

        AmuletTab.onChangeHandler += delegate
        {
            var dialog = GuiManager.I.ShowDialog<DialogArmoryMediator>(null, null, ShowMethod.AddFront);
            dialog.InitCraft(mForge, ForgeItemTypes.Amulet);
            Close();
        };

        NGUITools.SetActive(mCapacityPanel.gameObject, false);

        // This locks the dialog to the requested type by disabling the other tab.
        if (deactivateOtherTabs)
        {
            if (type == ForgeItemTypes.Amulet)
                mCraftTabs.DeactivateTab(ForgeItemTypes.Armor.ToString());
            if (type == ForgeItemTypes.Armor)
                mCraftTabs.DeactivateTab(ForgeItemTypes.Amulet.ToString());
        }

        SetCraftSize();
        InitCommon(forge, type, selectedElement, picker, filter);
        return this;
    }

    public override DialogArmoryMediator InitStorage(ForgeMapObjectModel forge, ForgeItemTypes type, int selectedElement = 0, ForgeItemPicker picker = null, ForgeItemFilter filter = null, bool deactivateOtherTabs = false)
    {
        SetLocaleKeys(STORE_HEADER, STORE_INFO_LOCALE);
        mMode = Mode.Storage;

        switch (type)
        {
            case ForgeItemTypes.Armor:
                // Unlike InitCraft, the strategy here gets the forge parameter directly.
                mStrategy = new StorageArmoryStrategy(mDataCenter, this, forge, picker, filter);
                break;
            case ForgeItemTypes.Amulet:
                mStrategy = new StorageAmuletStrategy(mDataCenter, this, forge, picker, filter);
                break;
        }

        ArmorTab = mCraftTabs.CreateTab();
        ArmorTab.SetLabel(Locale.Instance.GetString("armor_label"));
        mCraftTabs.AddTab(ArmorTab, ForgeItemTypes.Armor.ToString());

        AmuletTab = mCraftTabs.CreateTab();
        AmuletTab.SetLabel(Locale.Instance.GetString("amulets_label"));
        mCraftTabs.AddTab(AmuletTab, ForgeItemTypes.Amulet.ToString());

        mCraftTabs.Init();
        mCraftTabs.SelectTab(type.ToString());

        ArmorTab.onChangeHandler += delegate
        {
            var dialog = GuiManager.I.ShowDialog<DialogArmoryMediator>(null, null, ShowMethod.AddFront);
            dialog.InitStorage(mForge, ForgeItemTypes.Armor);
            Close();
        };

        // Only the Amulet tab's reopen passes a picker. Its StoreAmulet callback sends a picked
        // amulet to the insert dialog.
        AmuletTab.onChangeHandler += delegate
        {
            var dialog = GuiManager.I.ShowDialog<DialogArmoryMediator>(null, null, ShowMethod.AddFront);
            var pickService = new ForgeItemPicker();

            pickService.StoreAmulet(item =>
                {
                    // If this check returns true, the callback returns false and no insert dialog
                    // opens.
                    if (SmelteryHelper.HelpUserHasNoSmeltery())
                    {
                        return false;
                    }

                    // This cast expects every item offered through this picker to carry an
                    // AmuletModel.
                    var amuletModel = (AmuletModel)item.Model;
                    DialogAmuletInsertMediator dialogAmuletInsertMediator = GuiManager.I.ShowDialog<DialogAmuletInsertMediator>(null, null, ShowMethod.AddFront);
                    dialogAmuletInsertMediator.InitWithAmulet(amuletModel.ItemId);
                    return true;
                });

            dialog.InitStorage(mForge, ForgeItemTypes.Amulet, 0, pickService);
            Close();
        };

        // Makes the tab strip visible in storage mode.
        NGUITools.SetActive(mCraftTabs.gameObject, true);

        if (deactivateOtherTabs)
        {
            if (type == ForgeItemTypes.Amulet)
                mCraftTabs.DeactivateTab(ForgeItemTypes.Armor.ToString());
            if (type == ForgeItemTypes.Armor)
                mCraftTabs.DeactivateTab(ForgeItemTypes.Amulet.ToString());
        }

        SetStorageSize();
        InitCommon(forge, type, selectedElement, picker, filter);
        return this;
    }

    public override DialogArmoryMediator InitStorageToPickArmor(DragonObjectModel dragonModel, ForgeMapObjectModel forge)
    {
        SetLocaleKeys(STORE_HEADER, STORE_INFO_LOCALE);
        mMode = Mode.PickArmor;
        mForge = forge;
        mDragonModel = dragonModel;
        // The dragon's element types serve both as the strategy filter and as the selectedElement
        // passed to InitCommon.
        int dragonElement = dragonModel.Definition.ElementTypes;

        mStrategy = new PickArmorArmoryStrategy(mDataCenter, this, forge, dragonModel);
        mStrategy.SetFilter(dragonElement);

        ArmorTab = mCraftTabs.CreateTab();
        ArmorTab.SetLabel(Locale.Instance.GetString("armor_label"));
        mCraftTabs.AddTab(ArmorTab, ForgeItemTypes.Armor.ToString());

        AmuletTab = mCraftTabs.CreateTab();
        AmuletTab.SetLabel(Locale.Instance.GetString("amulet_label"));
        mCraftTabs.AddTab(AmuletTab, ForgeItemTypes.Amulet.ToString());

        mCraftTabs.Init();
        mCraftTabs.SelectTab(ForgeItemTypes.Armor.ToString());
        // No change handlers are attached in this mode and the Amulet tab is disabled, so the list
        // stays on armor for this dragon.
        mCraftTabs.DeactivateTab(ForgeItemTypes.Amulet.ToString());

        SetStorageSize();
        // No picker or filter is passed, so InitCommon uses its defaults for them.
        InitCommon(forge, ForgeItemTypes.Armor, dragonElement);
        return this;
    }

    /// <summary>
    /// Applies the craft layout to the border, the grid cells and the strategy's container offset.
    /// It needs mStrategy to be set already.
    /// </summary>
    private void SetCraftSize()
    {
        mInternalBorder.height = CRAFT_ITEMS_CONTAINER_SIZE;
        mList.mGrid.cellWidth = CRAFT_ITEMS_WIDTH;
        mList.mGrid.cellHeight = CRAFT_ITEMS_HEIGHT;
        mStrategy.craftItemsContainerY = CRAFT_ITEMS_CONTAINER_Y;
    }

    /// <summary>
    /// The storage counterpart of SetCraftSize, used by both storage modes. It also needs mStrategy
    /// to be set already.
    /// </summary>
    private void SetStorageSize()
    {
        mInternalBorder.height = STORAGE_ITEMS_CONTAINER_SIZE;
        mList.mGrid.cellWidth = STORAGE_ITEMS_WIDTH;
        mList.mGrid.cellHeight = STORAGE_ITEMS_HEIGHT;
        mStrategy.craftItemsContainerY = STORAGE_ITEMS_CONTAINER_Y;
    }
}
