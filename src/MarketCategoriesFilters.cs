// Shop tab (filter) ids: the currency tabs use the currency keys, the element tabs the element mask.
using System.Globalization;

public static class MarketCategoriesFilters
{
    public const string All = "all";
    public const string Gold = "game_balance";
    public const string Reals = "real_balance";
    public const string Food = "resources";
    public const string Other = "other";

    /// <summary>The tab of the element(s) in the mask; 0 is the "all" tab.</summary>
    public static string ToFilter(int elementMask)
    {
        return elementMask == 0 ? All : elementMask.ToString(CultureInfo.InvariantCulture);
    }
}
