using System.Collections.Generic;

/// <summary>
/// Static facade for the shared-logic commands the game calls by name; each goes through the shared
/// controller as one action. The map's members; other areas add theirs in further parts.
/// </summary>
public static partial class SharedLogicCommands
{
    private static void Act(string name, Dictionary<string, object> args)
    {
        Locator.Container.Use<ISharedController>().OnAction(name, args);
    }

    public static void SellItem(int itemId, string typeId)
    {
        Act("sell", new Dictionary<string, object> { { "item_id", itemId }, { "type_id", typeId } });
    }

    public static void BuyNextState(int itemId, int stateId, string typeId)
    {
        Act("buy_next_state", new Dictionary<string, object> { { "item_id", itemId }, { "state_id", stateId }, { "type_id", typeId } });
    }

    public static void ClearNewTokensCounter()
    {
        Act("clear_new_tokens_counter", new Dictionary<string, object>());
    }
}
