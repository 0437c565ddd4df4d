// DialogArmoryMediator: the forge's armory dialog, listing armour and amulet recipes (craft), the items
// the forge holds (storage) or the armours a dragon may wear; opened as its one concrete kind (DevicesDialogArmoryMediator).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class DialogArmoryMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    /// <summary>
    /// Locale keys for SetLocaleKeys: the header and info text of the craft and storage lists.
    /// </summary>
    protected const string CRAFT_HEADER = "forge_craft_title";
    protected const string CRAFT_INFO_LOCALE = "forge_craft_info";
    protected const string STORE_HEADER = "forge_storage_title";
    protected const string STORE_INFO_LOCALE = "forge_storage_info";

    /// <summary>
    /// Craft lists recipe definitions. Storage lists items held under forge.items. PickArmor lists
    /// stored armours for a dragon. Each has a matching strategy class below.
    /// </summary>
    protected enum Mode
    {
        Craft,
        Storage,
        PickArmor
    }

    [SerializeField] protected DialogTabGroup mCraftTabs;
    [SerializeField] protected UIWidget mInternalBorder;
    [SerializeField] protected ForgeItemsList mList;
    [SerializeField] private UILabel mHeaderLabel;
    [SerializeField] private UILabel mInfoLabel;
    [SerializeField] private UIButton mCloseButton;

    protected Mode mMode;
    protected ForgeMapObjectModel mForge;
    protected DragonObjectModel mDragonModel;
    /// <summary>
    /// Must be set before InitCommon runs, because InitCommon uses it without a null check.
    /// </summary>
    protected ArmoryStrategy mStrategy;

    public DialogTab ArmorTab { get; protected set; }
    public DialogTab AmuletTab { get; protected set; }

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        mEvents.Map(mCloseButton.onClick, Close);
    }

    public abstract DialogArmoryMediator InitCraft(ForgeMapObjectModel forge, ForgeItemTypes type, int selectedElement = 0, bool deactivateOtherTabs = false, ForgeItemPicker picker = null, ForgeItemFilter filter = null);

    public abstract DialogArmoryMediator InitStorage(ForgeMapObjectModel forge, ForgeItemTypes type, int selectedElement = 0, ForgeItemPicker picker = null, ForgeItemFilter filter = null, bool deactivateOtherTabs = false);

    public abstract DialogArmoryMediator InitStorageToPickArmor(DragonObjectModel dragonModel, ForgeMapObjectModel forge);

    /// <summary>
    /// Both arguments are locale keys, for example CRAFT_HEADER with CRAFT_INFO_LOCALE, not display
    /// text.
    /// </summary>
    protected void SetLocaleKeys(string header, string info)
    {
        mHeaderLabel.text = Locale.Instance.GetString(header);
        mInfoLabel.text = Locale.Instance.GetString(info);
    }

    /// <summary>Lists the strategy's items of the selected element types (0: all), its container at the strategy's height.</summary>
    protected void InitCommon(ForgeMapObjectModel forge, ForgeItemTypes type, int selectedElement = 0, ForgeItemPicker picker = null, ForgeItemFilter filter = null)
    {
        mForge = forge;
        // The filter is set before GetItems, so the list receives the narrowed items.
        mStrategy.SetFilter(selectedElement);
        Vector3 position = mList.mGrid.transform.localPosition;
        // Only y moves, to the strategy's craftItemsContainerY. The grid keeps its x and z.
        mList.mGrid.transform.localPosition = new Vector3(position.x, mStrategy.craftItemsContainerY, position.z);
        // GetItems is lazy, so the element mask and filter are applied whenever the list
        // enumerates it, not here.
        mList.Show(mStrategy.GetItems(), mStrategy.OnItemClick);
    }

    /// <summary>Where the armory's items come from; a pick the picker takes closes the dialog.</summary>
    protected abstract class ArmoryStrategy
    {
        /// <summary>
        /// The local y that InitCommon gives the list grid for this strategy.
        /// </summary>
        public int craftItemsContainerY;

        protected readonly IDataCenter mDataCenter;
        private readonly DialogArmoryMediator mDialog;
        private readonly ForgeItemPicker mPicker;
        private readonly ForgeItemFilter mFilter;
        /// <summary>
        /// Bit mask of element types. 0 disables the element test.
        /// </summary>
        private int mElements;

        protected ArmoryStrategy(IDataCenter dataCenter, DialogArmoryMediator dialog, ForgeItemPicker picker, ForgeItemFilter filter)
        {
            mDataCenter = dataCenter;
            mDialog = dialog;
            mPicker = picker;
            mFilter = filter;
        }

        /// <summary>Keeps the items sharing one of these element types; 0 keeps all.</summary>
        public void SetFilter(int elements)
        {
            mElements = elements;
        }

        public IEnumerable<ForgeItem> GetItems()
        {
            // An item stays when it shares a bit with the mask and passes mFilter. Example: mask 6
            // keeps an item with Elements 2 (6 & 2 = 2) and drops one with Elements 8. A null
            // mFilter passes every item.
            return Items().Where(i => (mElements == 0 || (i.Elements & mElements) != 0) && (mFilter == null || mFilter.Accepts(i)));
        }

        public void OnItemClick(ForgeItem item)
        {
            // The dialog closes only when a picker exists and accepts the item. Without a picker,
            // a click does nothing.
            if (mPicker != null && mPicker.Pick(item))
                mDialog.Close();
        }

        protected abstract IEnumerable<ForgeItem> Items();

        /// <summary>The forge's items (forge.items.&lt;id&gt;) of that item_type, as models.</summary>
        protected IEnumerable<ForgeItem> Stored(ForgeItemTypes type)
        {
            // Storage is read each time the sequence is enumerated. A missing forge.items gives an
            // empty sequence.
            object items = global::haxe.root.globals.context.storage.getProperty("forge.items", false);
            if (items == null)
                yield break;
            // The field names of forge.items are the item ids. Each is parsed with int.Parse
            // below, which throws on a non-numeric id in the middle of enumeration.
            global::haxe.root.Array<object> ids = global::haxe.root.Reflect.fields(items);
            for (int i = 0; i < ids.length; i++)
            {
                string id = global::haxe.lang.Runtime.toString(ids[i]);
                object item = global::haxe.root.Reflect.field(items, id);
                // item_type is compared with the lower-cased enum name, so Armor matches only the
                // text "armor".
                if (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(item, "item_type")) != type.ToString().ToLowerInvariant())
                    continue;
                string typeId = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(item, "type_id"));
                int level = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(item, "level"));
                // Every type other than Armor is built as an amulet, with the amulet definition
                // and an AmuletModel.
                if (type == ForgeItemTypes.Armor)
                    yield return new ForgeItem(type, mDataCenter.Definitions.Armors.GetArmor(typeId), new ArmorModel { ItemId = int.Parse(id), TypeId = typeId, Level = level });
                else
                    yield return new ForgeItem(type, mDataCenter.Definitions.Amulets.GetAmulet(typeId), new AmuletModel { ItemId = int.Parse(id), TypeId = typeId, Level = level });
            }
        }
    }

    protected class CraftArmoryStrategy : ArmoryStrategy
    {
        public CraftArmoryStrategy(IDataCenter dataCenter, DialogArmoryMediator dialog, ForgeMapObjectModel forge, ForgeItemPicker picker, ForgeItemFilter filter)
            : base(dataCenter, dialog, picker, filter) { }

        protected override IEnumerable<ForgeItem> Items()
        {
            ArmorTableDefinition armors = mDataCenter.Definitions.Armors;
            // One ForgeItem per armour definition, built without an owned model, since these are
            // recipes rather than stored items.
            return armors.ArmorIds.Select(id => new ForgeItem(ForgeItemTypes.Armor, armors.GetArmor(id)));
        }
    }

    protected class CraftAmuletStrategy : ArmoryStrategy
    {
        public CraftAmuletStrategy(IDataCenter dataCenter, DialogArmoryMediator dialog, ForgeMapObjectModel forge, ForgeItemPicker picker, ForgeItemFilter filter)
            : base(dataCenter, dialog, picker, filter) { }

        protected override IEnumerable<ForgeItem> Items()
        {
            AmuletTableDefinition amulets = mDataCenter.Definitions.Amulets;
            // Same as the armour recipes, over the amulet table.
            return amulets.AmuletIds.Select(id => new ForgeItem(ForgeItemTypes.Amulet, amulets.GetAmulet(id)));
        }
    }

    protected class StorageArmoryStrategy : ArmoryStrategy
    {
        public StorageArmoryStrategy(IDataCenter dataCenter, DialogArmoryMediator dialog, ForgeMapObjectModel forge, ForgeItemPicker picker, ForgeItemFilter filter)
            : base(dataCenter, dialog, picker, filter) { }

        protected override IEnumerable<ForgeItem> Items()
        {
            // The storage and pick strategies share Stored and differ only in the item type they
            // pass.
            return Stored(ForgeItemTypes.Armor);
        }
    }

    protected class StorageAmuletStrategy : ArmoryStrategy
    {
        public StorageAmuletStrategy(IDataCenter dataCenter, DialogArmoryMediator dialog, ForgeMapObjectModel forge, ForgeItemPicker picker, ForgeItemFilter filter)
            : base(dataCenter, dialog, picker, filter) { }

        protected override IEnumerable<ForgeItem> Items()
        {
            return Stored(ForgeItemTypes.Amulet);
        }
    }

    /// <summary>The stored armours, for a dragon (the dialog narrows them to its element types).</summary>
    protected class PickArmorArmoryStrategy : ArmoryStrategy
    {
        /// <summary>
        /// No picker and no filter are passed, so a click never closes the dialog through
        /// OnItemClick, and only the element mask narrows the list.
        /// </summary>
        public PickArmorArmoryStrategy(IDataCenter dataCenter, DialogArmoryMediator dialog, ForgeMapObjectModel forge, DragonObjectModel dragonModel)
            : base(dataCenter, dialog, null, null) { }

        protected override IEnumerable<ForgeItem> Items()
        {
            return Stored(ForgeItemTypes.Armor);
        }
    }
}
