// ForgeItemFilter: which items the armory lists.
using System;

public class ForgeItemFilter
{
    /// <summary>
    /// Set once by the constructor and never replaced, so a filter's rule stays fixed.
    /// </summary>
    private readonly Func<ForgeItem, bool> mAccepts;

    public ForgeItemFilter(Func<ForgeItem, bool> accepts)
    {
        mAccepts = accepts;
    }

    /// <summary>
    /// Returns whatever the stored predicate answers for the item.
    /// </summary>
    public bool Accepts(ForgeItem item)
    {
        return mAccepts(item);
    }
}
