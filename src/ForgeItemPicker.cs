// ForgeItemPicker: what picking an item in the armory does; the callback answers whether the pick was taken.
using System;

public class ForgeItemPicker
{
    private Func<ForgeItem, bool> mOnAmulet;

    public void StoreAmulet(Func<ForgeItem, bool> onPick)
    {
        mOnAmulet = onPick;
    }

    /// <summary>Runs the callback stored for the item's kind; false when there is none or it declines.</summary>
    public bool Pick(ForgeItem item)
    {
        return item.Type == ForgeItemTypes.Amulet && mOnAmulet != null && mOnAmulet(item);
    }
}
