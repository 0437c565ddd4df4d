// Query facade over the shared logic: each member runs a named query through ISharedController.Query.
using System.Collections.Generic;
using System.Linq;
using Common.Models;
using LibraryUpgrades.SharedLogic;
using DorraLin.DragonLands.StarterPack.SharedLogic;

public class SharedLogicQuery : ServiceBase, ISharedLogicQuery
{
    /// <summary>
    /// Holds one query group per area, each built once with this facade as its owner and handed out
    /// through the interface's explicit properties.
    /// </summary>
    private ArmorsQueries _armors;
    private AmuletsQueries _amulets;
    private LeagueQueries _league;
    private MapQueries _map;
    private DragonQueries _dragons;
    private PlayerQueries _player;
    private TokenQueries _tokens;
    private MonthDailyRewardQueries _monthDailyReward;
    private UnityAds _ads;

    public SharedLogicQuery()
    {
        // The groups are created in the constructor, so each SharedLogicQuery instance has its own
        // set.
        _armors = new ArmorsQueries(this);
        _amulets = new AmuletsQueries(this);
        _league = new LeagueQueries(this);
        _map = new MapQueries(this);
        _dragons = new DragonQueries(this);
        _player = new PlayerQueries(this);
        _tokens = new TokenQueries(this);
        _monthDailyReward = new MonthDailyRewardQueries(this);
        _ads = new UnityAds(this);
    }

    /// <summary>
    /// Registers this facade and the library and event queries in Locator.Container, where the
    /// controller has registered itself; the static members and Instance use that one instance.
    /// </summary>
    public static void Init(ISharedController controller)
    {
        IServiceContainer container = Locator.Container;
        // Each registration is skipped when the type is already registered, so calling Init again
        // keeps the earlier registrations.
        if (!container.IsRegistred<ISharedLogicQuery>())
            container.RegisterType<ISharedLogicQuery, SharedLogicQuery>();
        if (!container.IsRegistred<ILibrarySharedLogicQueries>())
            container.RegisterType<ILibrarySharedLogicQueries, LibrarySharedLogicQueries>();
        if (!container.IsRegistred<LibrarySharedLogicQueries>())
            container.RegisterType<LibrarySharedLogicQueries, LibrarySharedLogicQueries>();
        if (!container.IsRegistred<IEventManagerSharedLogicQueries>())
            container.RegisterType<IEventManagerSharedLogicQueries, EventManagerSharedLogicQueries>();
    }

    public static ISharedLogicQuery Instance
    {
        // This is resolved from Locator.Container on every access, so it works only after
        // ISharedLogicQuery has been registered there, for example by Init.
        get { return Locator.Container.Use<ISharedLogicQuery>(); }
    }

    public static MapQueries Map
    {
        // The static members go through Instance, so they reach the registered instance rather
        // than any particular one created elsewhere.
        get { return Instance.Map; }
    }

    public static bool HasReachedInviteGiftsPerDayLimit()
    {
        return Instance.HasReachedInviteGiftsPerDayLimit();
    }

    public static bool HasReachedInviteForUserLimit()
    {
        return Instance.HasReachedInviteForUserLimit();
    }

    public static GameCurrency GetInviteGiftReward()
    {
        return Instance.GetInviteGiftReward();
    }

    /// <summary>
    /// These are explicit interface members, so the groups and the queries below are reachable only
    /// through ISharedLogicQuery, for example via Instance.
    /// </summary>
    ArmorsQueries ISharedLogicQuery.Armors { get { return _armors; } }
    AmuletsQueries ISharedLogicQuery.Amulets { get { return _amulets; } }
    LeagueQueries ISharedLogicQuery.League { get { return _league; } }
    MapQueries ISharedLogicQuery.Map { get { return _map; } }
    DragonQueries ISharedLogicQuery.Dragons { get { return _dragons; } }
    PlayerQueries ISharedLogicQuery.Player { get { return _player; } }
    TokenQueries ISharedLogicQuery.Tokens { get { return _tokens; } }
    MonthDailyRewardQueries ISharedLogicQuery.MonthDailyReward { get { return _monthDailyReward; } }
    UnityAds ISharedLogicQuery.Ads { get { return _ads; } }

    bool ISharedLogicQuery.HasReachedInviteGiftsPerDayLimit()
    {
        return Run("has_reached_invite_gift_per_day_limit").AsBool;
    }

    bool ISharedLogicQuery.HasReachedInviteForUserLimit()
    {
        return Run("has_reached_invite_gift_for_user_limit").AsBool;
    }

    GameCurrency ISharedLogicQuery.GetInviteGiftReward()
    {
        AJSValue value = Run("calculate_invite_gift_reward");
        // A null result means no reward, returned as GameCurrency.ZeroCost.
        return value.IsNull ? GameCurrency.ZeroCost : new GameCurrency(value, true);
    }

    Dictionary<string, string> ISharedLogicQuery.GetInviteGiftData()
    {
        AJSValue value = Run("get_invite_gift_data");
        Dictionary<string, string> data = new Dictionary<string, string>();
        // Without a result the dictionary is returned empty rather than null.
        if (!value.IsNull)
            foreach (string name in value.GetPropertyNames())
                data[name] = value[name].IsString ? value[name].AsString : value[name].AsNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);
        return data;
    }

    int ISharedLogicQuery.CalculateMissingResourcesRealBalanceCost(GameCurrency cost)
    {
        // The cost is sent as its combined resources, and a failed query counts as 0.
        return Number(Run("calculateMissingResourcesRealBalanceCost", cost.GetCombinedResources()));
    }

    /// <summary>The query's value; null (an AJSValue that IsNull) when the query failed.</summary>
    internal AJSValue Run(string name, params object[] args)
    {
        // Every query goes through the ISharedController that is resolved at call time.
        return Use<ISharedController>().Query(name, args);
    }

    internal static int Number(AJSValue value)
    {
        // Null becomes 0, and other numbers are cut toward zero by the cast, so 2.9 becomes 2 and
        // -2.9 becomes -2.
        return value.IsNull ? 0 : (int)value.AsNumber;
    }

    public abstract class Queries
    {
        /// <summary>
        /// The facade whose Run method every query in a group goes through.
        /// </summary>
        protected readonly SharedLogicQuery Owner;

        protected Queries(SharedLogicQuery owner)
        {
            Owner = owner;
        }
    }

    public class ArmorsQueries : Queries
    {
        public ArmorsQueries(SharedLogicQuery owner) : base(owner) { }

        public int CalculateRequiredXP(int level, Rarity rarity)
        {
            // Rarity is sent as the enum member's name in lowercase invariant form, and a failed
            // query gives 0.
            return Number(Owner.Run("armors.calculateRequiredXP", level, rarity.ToString().ToLowerInvariant()));
        }

        public int GetElementSlotsCount(int elements)
        {
            return Number(Owner.Run("armors.getElementSlotsCount", elements));
        }
    }

    public class AmuletsQueries : Queries
    {
        public AmuletsQueries(SharedLogicQuery owner) : base(owner) { }

        /// <summary>The armor's elements with those of the amulets (their type ids) added.</summary>
        public int ApplyAmuletElements(int elements, List<string> amuletTypeIds)
        {
            // The amulet type ids are sent as the list itself, and a failed query gives 0
            // elements.
            return Number(Owner.Run("amulets.getAmuletElementsForSlots", elements, amuletTypeIds));
        }
    }

    public class LeagueQueries : Queries
    {
        public LeagueQueries(SharedLogicQuery owner) : base(owner) { }
    }

    public class MapQueries : Queries
    {
        public MapQueries(SharedLogicQuery owner) : base(owner) { }

        /// <summary>The id of a map item of the type in one of the states, or null.</summary>
        public int? GetItemByTypeAndState(string typeId, params int[] states)
        {
            // The states are sent as a List<int>. Any non-number result, including a failed query,
            // gives null.
            AJSValue value = Owner.Run("map.getItemByTypeAndState", typeId, states.ToList());
            if (value.IsNull || !value.IsNumber)
                return null;
            return value.AsInt;
        }

        public string GetArchipelagoIdByItemId(int itemId)
        {
            AJSValue value = Owner.Run("map.getArchipelagoTypeIdByItemId", itemId);
            // A failed query gives null rather than an empty string.
            return value.IsNull ? null : value.AsString;
        }

        public int GetIslandByItemId(int itemId)
        {
            // A failed query gives island id 0.
            return Number(Owner.Run("map.getIslandIdByItemId", itemId));
        }

        public bool CanTransferAnywhere(int itemId, string archipelagoId)
        {
            AJSValue value = Owner.Run("map.canTransferAnywhere", itemId, archipelagoId);
            // A failed query answers false.
            return !value.IsNull && value.AsBool;
        }
    }

    public class DragonQueries : Queries
    {
        public DragonQueries(SharedLogicQuery owner) : base(owner) { }
    }

    public class PlayerQueries : Queries
    {
        public PlayerQueries(SharedLogicQuery owner) : base(owner) { }

        public int GetTopEssence()
        {
            // Like the other counts below, this gives 0 when the query fails.
            return Number(Owner.Run("player.get_top_essence"));
        }

        public int GetLevelRequaredForElement(int element)
        {
            // The element is sent as its int value, and a failed query gives level 0.
            return Number(Owner.Run("player.get_level_requared_for_element", element));
        }

        public int GetFreeGiftsLeft()
        {
            return Number(Owner.Run("player.get_free_gifts_left"));
        }

        public int GetWishesLeft()
        {
            return Number(Owner.Run("player.get_wishes_left"));
        }
    }

    public class TokenQueries : Queries
    {
        public TokenQueries(SharedLogicQuery owner) : base(owner) { }

        public int GetTokensLostOnSellMapItem(string typeId)
        {
            // A failed query reports 0 tokens lost.
            return Number(Owner.Run("tokens.getTokensLostOnSellMapItem", typeId));
        }
    }

    public class MonthDailyRewardQueries : Queries
    {
        public MonthDailyRewardQueries(SharedLogicQuery owner) : base(owner) { }
    }

    public class UnityAds : Queries
    {
        public UnityAds(SharedLogicQuery owner) : base(owner) { }
    }
}
