// Static command facade over the shared logic: each member runs a named command through SharedController.OnAction.
using System.Collections.Generic;
using Guilds.Models;
using LibraryUpgrades.SharedLogic;
using DorraLin.DragonLands.StarterPack.SharedLogic;

public static partial class SharedLogicCommands
{
    private static ISharedController _controller;

    /// <summary>
    /// Keeps the controller for the static commands and registers the library and event
    /// commands and all queries in Locator.Container, where the controller has registered itself.
    /// </summary>
    public static void Init(ISharedController controller)
    {
        _controller = controller;
        IServiceContainer container = Locator.Container;
        if (!container.IsRegistred<ILibrarySharedLogicCommands>())
            container.RegisterType<ILibrarySharedLogicCommands, LibrarySharedLogicCommands>();
        if (!container.IsRegistred<IEventManagerSharedLogicCommands>())
            container.RegisterType<IEventManagerSharedLogicCommands, EventManagerSharedLogicCommands>();
        RegisterGuild(container);
        SharedLogicQuery.Init(controller);
    }

    /// <summary>The guild's commands, queries and services (SharedLogicCommands.Guild.cs).</summary>
    static partial void RegisterGuild(IServiceContainer container);

    private static bool Run(string name, Dictionary<string, object> args)
    {
        return _controller.OnAction(name, args ?? new Dictionary<string, object>(), false);
    }

    /// <summary>Takes this month's daily reward when the shared logic says it can be taken.</summary>
    public static void CheckDailyReward()
    {
        AJSValue canGet = _controller.Query("month_daily_rewards.checkCanGetReward", _controller.GetServerTimeNow());
        if (!canGet.IsNull && canGet.AsBool)
            Run("get_month_daily_reward", null);
    }

    public static void CleanClaws()
    {
        Run("clean_claws", null);
    }

    public static void StartSession()
    {
        Run("start_session", null);
    }

    public static void UpgradeResourceStorage()
    {
        Run("upgrade_resource_storage", null);
    }

    public static void FinishBreeding(int caveId)
    {
        Run("finish_breeding", new Dictionary<string, object> { { "item_id", caveId } });
    }

    /// <summary>The invite gifts the platform reports (gift id to sender), outside the tutorial only.</summary>
    public static void SetInviteGifts(Dictionary<string, string> gifts, bool inTutorial)
    {
        if (inTutorial || gifts.Count == 0)
            return;
        Run("set_invite_gifts", new Dictionary<string, object> { { "gifts", gifts } });
    }

    public static void SetFriendHelp(UserId friendId, IList<int> habitatIds)
    {
        Run("set_friend_help", new Dictionary<string, object> { { "friend_id", friendId.HybridId }, { "items", new List<int>(habitatIds) } });
    }

    public static void SendGift(UserId friendId, string giftId, IServiceContainer container, bool forReal)
    {
        Run("send_gift", new Dictionary<string, object> { { "friend_id", friendId.HybridId }, { "gift_id", giftId }, { "for_real", forReal } });
    }

    public static void SellItem(int itemId, string typeId)
    {
        Run("sell", new Dictionary<string, object> { { "item_id", itemId }, { "type_id", typeId } });
    }

    public static void BuyNextState(int itemId, int stateId, string typeId)
    {
        Run("buy_next_state", new Dictionary<string, object> { { "item_id", itemId }, { "state_id", stateId }, { "type_id", typeId } });
    }

    public static bool BuyEgg(string typeId, int nurseryId)
    {
        return Run("buy_egg", new Dictionary<string, object> { { "type_id", typeId }, { "nursery_id", nurseryId } });
    }

    public static void ClearNewTokensCounter()
    {
        Run("clear_new_tokens_counter", null);
    }
}
