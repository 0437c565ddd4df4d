// DialogYesNoBuyAbsentItem: asks whether to buy what the player lacks (e.g. a dragon of an armour's elements); yes opens the shop at that category and element tab.
using Common.Models;

public static class DialogYesNoBuyAbsentItem
{
    public static void Init(string categoryId, int elements, IMarketFilter filter)
    {
        var dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>();
        dialog.InitYesNo(Locale.Instance.GetString("absent_item_title"), Locale.Instance.GetString("absent_item_description"), "buy", "no");
        dialog.OnConfirm += dontAsk => GuiManager.I.ShowDialog<DialogMarketMediatorBase>()
            .Init(categoryId, MarketCategoriesFilters.ToFilter(elements), null, true, true, filter);
    }
}
