// SmelteryHelper: armour and amulet work needs a smeltery on the map; without one the player is told so.
public static class SmelteryHelper
{
    /// <summary>True (after telling the player) when the map holds no smeltery.</summary>
    public static bool HelpUserHasNoSmeltery()
    {
        if (Locator.GlobalModel.ModelsPool.GetSmeltery() != null)
            return false;
        GuiManager.I.ShowDialog<DialogYesNoMediator>().InitOK(Locale.Instance.GetString("smeltery_needed_title"),
            Locale.Instance.GetString("smeltery_needed_description"));
        return true;
    }
}
