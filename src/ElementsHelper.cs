// Element helper: the elements of the definitions' elements table, and those an element mask holds.
using System.Collections.Generic;

public static class ElementsHelper
{
    public static List<ElementsDefinition> Elements
    {
        get { return Locator.Def.ElementsTable != null ? Locator.Def.ElementsTable.Elements : new List<ElementsDefinition>(); }
    }

    public static List<ElementsDefinition> GetElementsListByMask(int mask)
    {
        return Elements.FindAll(e => (e.BitMask & mask) != 0);
    }
}
