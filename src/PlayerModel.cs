// PlayerModel: mirror of the storage's "player" (balances, level, resources, battle team,
// league, tournament, battle, energy, item storage, gift for review, month rewards, the day's gifts, friends' gift and wish times) as the commands change it, with its events.
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Models;
using DorraLin.DragonLands.EventManager.Models;
using GameData.Definitions.EventManager;
using Guilds.Models;

/// <summary>
/// Handles context events for the "player" property. HandleContextEvent writes each incoming value
/// into the JSON tree in _state at the given path, then Changed turns the top-level key that
/// changed into sub-model updates and events. The typed getters read _state on every call, so they
/// show the latest stored value and fall back to 0, false or null when a key is absent or JSON
/// null.
/// </summary>
public class PlayerModel : AContextEventHandler, IPlayerModel
{
    /// <summary>
    /// The JSON object for the player. Reset sets it to an empty object, and a whole-player event
    /// replaces it, so it is an object from construction on.
    /// </summary>
    private AJSValue _state;

    public event Action<IPlayerModel> OnNeedAchievementsUpdate;
    /// <summary>
    /// Raised by Raise with one PlayerEventType per changed key. A whole-player update raises it
    /// once for each key present in the new state.
    /// </summary>
    public event Action<PlayerModelEvent> OnValueChanged;
    /// <summary>
    /// Raised once at the end of every HandleContextEvent call, after all per-key events for that
    /// call.
    /// </summary>
    public event Action<IPlayerModel> OnStorageChanged;
    public event Action OnNewsTimestampChanged;
    // Gifts received and friends' wishes to the player come from no source in this version: OnReceivedGiftChanged,
    // OnGiftReceived and OnIncomingWishTimeChanged never fire.
    public event Action OnReceivedGiftChanged { add { } remove { } }
    public event Action OnFreeGiftsChanged;
    /// <summary>
    /// Raised once per entry of player.friends, with that friend's id, after its times are stored
    /// in its FriendInfo.
    /// </summary>
    public event Action<UserId> OnLastFreeGiftTimeChanged;
    /// <summary>
    /// Raised once per friends update, after every friend entry has been processed, and also when
    /// friends is null or not an object.
    /// </summary>
    public event Action OnLastWishTimeChanged;
    public event Action OnGiftReceived { add { } remove { } }
    public event Action OnTeamChanged;
    /// <summary>
    /// Raised only when the level rises from a nonzero level, so the first load from an empty state
    /// (0 to n) does not count.
    /// </summary>
    public event Action OnLevelUp;
    public event Action OnSentGiftsUpdated;
    public event Action<UserId> OnIncomingWishTimeChanged { add { } remove { } }

    /// <summary>
    /// The sub-models and dictionaries are created before Reset, because Reset clears them and
    /// updates GiftForReview, MonthDailyRewardModel and Battles. Registering as the "player"
    /// handler comes last, so the handler is added only after every field that Changed touches
    /// exists.
    /// </summary>
    public PlayerModel(IServiceContainer container) : base(container)
    {
        UnusedGifts = new ServiceInfoProxy<UnusedGiftInfo>();
        GiftForReview = new GiftForReviewModel();
        MonthDailyRewardModel = new MonthDailyReward.MonthDailyRewardModel();
        Battles = new Battles();
        League = new DLFLeagueModel();
        EnergyModel = new DLFEnergyModel();
        SentGifts = new Dictionary<string, int>();
        FriendInfos = new Dictionary<UserId, FriendInfo>();
        FriendInviteDates = new Dictionary<string, long>();
        Reset();
        container.Use<IContextEventDispatcher>().AddHandler("player", this);
    }

    public ServiceInfoProxy<UnusedGiftInfo> UnusedGifts { get; private set; }
    public GiftForReviewModel GiftForReview { get; private set; }
    public MonthDailyReward.MonthDailyRewardModel MonthDailyRewardModel { get; private set; }
    public Battles Battles { get; private set; }
    public DLFEnergyModel EnergyModel { get; private set; }
    public DLFLeagueModel League { get; private set; }
    /// <summary>Null: no tournament is loaded.</summary>
    public DLFTournament Tournament { get; private set; }
    public Dictionary<string, int> SentGifts { get; private set; }
    public Dictionary<UserId, FriendInfo> FriendInfos { get; private set; }
    public Dictionary<string, long> FriendInviteDates { get; private set; }
    public List<int> BattleTeam { get; private set; }
    public ICollection<DeferredItem> StorageItems { get; private set; }

    public bool HasFirstTimeGameCenterReward { get { return Flag("has_first_time_game_center_reward"); } }
    public bool HasFirstTimeFacebookReward { get { return Flag("has_first_time_facebook_reward"); } }
    public bool HasFirstTimeFormedDragonTeam { get { return Flag("has_first_time_formed_dragon_team"); } }
    public bool IsAppUser { get { return Flag("is_app_user"); } }
    public int ResourceStorageLevel { get { return (int)Number("resource_storage_level"); } }
    /// <summary>
    /// Returns null when name is absent or JSON null, instead of the empty default that the other
    /// getters use.
    /// </summary>
    public string Name { get { return _state.HasProperty("name") && !_state["name"].IsNull ? _state["name"].AsString : null; } }
    public int Level { get { return (int)Number("level"); } }
    public long Experience { get { return (long)Number("exp"); } }
    public long TotalExp { get { return (long)Number("total_exp"); } }
    public long Food { get { return (long)Number("food"); } }
    public long GameBalance { get { return (long)Number("game_balance"); } }
    public long RealBalance { get { return (long)Number("real_balance"); } }
    public long LastSeenBannerTimestamp { get { return (long)Number("last_seen_banner_timestamp"); } }
    public long LastTimeNewsSeen { get { return (long)Number("last_time_news_seen"); } }
    public bool HasTeam { get { return BattleTeam.Count > 0; } }

    /// <summary>The index of the month reward taken on the current server day; -1 when none was taken today.</summary>
    public int CurrentDailyRewardIndex
    {
        get
        {
            // Both times are cut into whole days of FriendInfo.DayMs. When the reward time and now
            // fall in the same day, the index is Day - 1. For example, Day 3 taken today gives 2.
            // Day 0, or Day 3 taken on an earlier day, gives -1.
            if (MonthDailyRewardModel.Day == 0 || Math.Floor(MonthDailyRewardModel.Time / FriendInfo.DayMs) != Math.Floor(TimeProvider.Instance.GetTime() / FriendInfo.DayMs))
                return -1;
            return MonthDailyRewardModel.Day - 1;
        }
    }

    /// <summary>The hidden events the player has started, by type: the claw, while the player holds one.</summary>
    public Dictionary<EventTypes, HiddenEventModel> HiddenEvents
    {
        get
        {
            // Built anew on each read and empty when either the claw event state or its definition
            // is missing. Only table entries whose condition is "claw" are included, and each one
            // gets the claw's creation time and used state.
            Dictionary<EventTypes, HiddenEventModel> events = new Dictionary<EventTypes, HiddenEventModel>();
            Definitions defs = Use<IDataCenter>().Definitions;
            Claw claw = Use<IDataCenter>().Events.Claw;
            if (claw == null || defs.Claw == null)
                return events;
            foreach (KeyValuePair<EventTypes, HiddenEventDefinition> pair in defs.HiddenEventTable.HiddenEvents)
                if (pair.Value.Condition == "claw")
                    events[pair.Key] = new ClawEventModel(pair.Value, defs.Claw, claw.LifeTime.CreationTime, claw.ClawUsed);
            return events;
        }
    }

    /// <summary>The grown dragons on the player's map.</summary>
    public long DragonCount
    {
        get { return Use<IDataCenter>().ModelsPool.Dragons.Length; }
    }

    /// <summary>Where the player's own actions (achievements, shares) are sent as commands.</summary>
    public ISharedController ActionEventDispatcher
    {
        get { return Use<ISharedController>(); }
    }

    public OptionsModel OptionsModel
    {
        get { return Use<IDataCenter>().OptionsModel; }
    }

    /// <summary>The plain amounts of the player (balances, food, ...) and the resources.</summary>
    public GameCurrency PlayerValues
    {
        get
        {
            // The currency is built from the whole state object, and then its Resources are
            // replaced with the ones read from player.resources.
            GameCurrency values = new GameCurrency(_state, false);
            values.Resources = Resources.Resources;
            return values;
        }
    }

    /// <summary>The amounts of player.resources.</summary>
    public GameCurrency Resources
    {
        get
        {
            GameCurrency resources = new GameCurrency();
            // An absent or non-object resources entry gives an empty set. Each amount is cast from
            // a JSON number to long, which drops any fraction.
            if (_state.HasProperty("resources") && _state["resources"].IsObject)
                foreach (string name in _state["resources"].GetPropertyNames())
                    resources.Resources[name] = (long)_state["resources"][name].AsNumber;
            return resources;
        }
    }

    /// <summary>The friend whose map is shown (the social manager's map owner).</summary>
    public FriendInfo CurrentFriendInfo
    {
        get
        {
            return Friend(Use<ISocialManager>().MapOwnerId);
        }
    }

    /// <summary>
    /// Creates and stores a FriendInfo on first request. Reading CurrentFriendInfo or handling a
    /// friend update therefore adds an entry, while GetFriendInfo returns null without adding one.
    /// </summary>
    private FriendInfo Friend(UserId friend)
    {
        FriendInfo info;
        if (!FriendInfos.TryGetValue(friend, out info))
            FriendInfos[friend] = info = new FriendInfo(friend);
        return info;
    }

    public int TotalGiftsRemaining
    {
        get { return SharedLogicQuery.Instance.Player.GetFreeGiftsLeft(); }
    }

    /// <summary>The shared logic keeps no free gift timer in the player's state.</summary>
    public long TimeTillNextFreeGift
    {
        get { throw new NotSupportedException("No free gift timer in the player's state"); }
    }

    public bool CheckDragonIsInTeam(int dragonId)
    {
        return BattleTeam.Contains(dragonId);
    }

    public long CountResources()
    {
        // Sum of all resource amounts, read fresh from the state; 0 when there are none.
        return Resources.Resources.Values.Sum();
    }

    public Dictionary<string, int> ParseSentGifts(AJSValue value)
    {
        Dictionary<string, int> gifts = new Dictionary<string, int>();
        // Null or non-object input gives an empty dictionary. Otherwise each property name maps to
        // its AsInt value.
        if (value != null && value.IsObject)
            foreach (string name in value.GetPropertyNames())
                gifts[name] = value[name].AsInt;
        return gifts;
    }

    public long GetFriendInviteDate(UserInfo user)
    {
        long date;
        // Looked up by the user's hybrid id; 0 when no date is stored.
        return FriendInviteDates.TryGetValue(user.UserId.HybridId, out date) ? date : 0;
    }

    /// <summary>Reads player.battle_team again; the dragons argument names the models that changed.</summary>
    public void UpdateBattleTeam(DragonObjectModel[] dragonsObjectModels = null)
    {
        // An absent or null battle_team gives an empty list, so HasTeam and CheckDragonIsInTeam
        // never see null. OnTeamChanged fires on every call, even when the list is unchanged.
        BattleTeam = _state.HasProperty("battle_team") && !_state["battle_team"].IsNull
            ? _state["battle_team"].ToList().Select(v => v.AsInt).ToList() : new List<int>();
        if (OnTeamChanged != null)
            OnTeamChanged();
    }

    /// <summary>Asks the shared logic for the gifts sent today (player.get_sent_gifts).</summary>
    public void UpdateSentGifts()
    {
        // The query result replaces SentGifts with a new dictionary, so listeners of
        // OnSentGiftsUpdated read the new one.
        SentGifts = ParseSentGifts(Use<ISharedController>().Query("player.get_sent_gifts"));
        if (OnSentGiftsUpdated != null)
            OnSentGiftsUpdated();
    }

    public FriendInfo GetFriendInfo(UserId hybridId)
    {
        FriendInfo info;
        return FriendInfos.TryGetValue(hybridId, out info) ? info : null;
    }

    public bool IsFriendWishesGift(UserId friendId, string giftId)
    {
        return false;
    }

    /// <summary>The level table is not read on this side: the shared logic keeps it.</summary>
    public float GetExpForCurrentLevel(LevelTableDefinition definition)
    {
        throw new NotSupportedException("LevelTableDefinition holds no levels on the client side");
    }

    public string GetHint(LevelTableDefinition definition)
    {
        throw new NotSupportedException("LevelTableDefinition holds no levels on the client side");
    }

    public bool CanUpgrade(MapObjectDefinition definition)
    {
        // The UpgradeTypeDef null check must come before its BuyCost is read, and CanBuy is
        // reached only for upgradable definitions.
        return definition.Upgradable && definition.UpgradeTypeDef != null && CanBuy(definition.UpgradeTypeDef.BuyCost);
    }

    public bool CanBuy(GameCurrency cost)
    {
        GameCurrency have = PlayerValues;
        // Every name in cost.Names must be at most the player's amount, and an empty cost returns
        // true. For example, a cost of 100 food against 80 food gives false.
        return cost.Names.All(name => cost.Get(name) <= have.Get(name));
    }

    public GameCurrency GetCostDifference(GameCurrency cost)
    {
        // Shortfall per amount, never below 0: a cost of 100 food against 80 gives 20, against 120
        // gives 0. Resource names go straight into Resources, and other names go through Set,
        // skipping names that are also resource keys so that none is written twice.
        GameCurrency have = PlayerValues;
        GameCurrency difference = new GameCurrency();
        foreach (string name in cost.Resources.Keys)
            difference.Resources[name] = Math.Max(0, cost.Get(name) - have.Get(name));
        foreach (string name in cost.Names.Where(n => !cost.Resources.ContainsKey(n)))
            difference.Set(name, Math.Max(0, cost.Get(name) - have.Get(name)));
        return difference;
    }

    /// <summary>
    /// splitPropertyName[0] is the root "player". A single element replaces the whole state, while
    /// longer paths are walked from index 1. The level is read before the write so that a level-up
    /// can be detected afterwards.
    /// </summary>
    public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
    {
        int oldLevel = Level;
        // A null or JSON-null value is stored as null; any other value is passed through
        // Helper.Copy before it is stored.
        AJSValue value = propertyValue == null || propertyValue.IsNull ? null : Helper.Copy(propertyValue);
        if (splitPropertyName.Length == 1)
            _state = value != null && value.IsObject ? value : Helper.JSON.ToValue("{}");
        else
        {
            AJSValue node = _state;
            // For example, player.friends.abc.last_wish_time walks friends and then abc, replacing
            // either with an empty object if it is missing or not an object, and then sets
            // last_wish_time on abc.
            for (int i = 1; i < splitPropertyName.Length - 1; i++)
            {
                if (!node.HasProperty(splitPropertyName[i]) || !node[splitPropertyName[i]].IsObject)
                    node.SetProperty(splitPropertyName[i], Helper.JSON.ToValue("{}"));
                node = node[splitPropertyName[i]];
            }
            node.SetProperty(splitPropertyName[splitPropertyName.Length - 1], value);
        }
        // Only the top-level key goes to Changed, so a deep change such as friends.abc.x re-reads
        // the whole friends object. On a whole replace, only keys present in the new state fire;
        // removed keys do not.
        if (splitPropertyName.Length == 1)
            foreach (string key in _state.GetPropertyNames())
                Changed(key);
        else
            Changed(splitPropertyName[1]);
        if (Level > oldLevel && oldLevel > 0 && OnLevelUp != null)
            OnLevelUp();
        if (OnStorageChanged != null)
            OnStorageChanged(this);
    }

    private void Changed(string key)
    {
        // value is null when the key is absent. Each case reads the current stored subtree, not
        // the incoming fragment, and keys not listed are ignored.
        AJSValue value = _state.HasProperty(key) ? _state[key] : null;
        switch (key)
        {
            case "level": Raise(PlayerEventType.LEVEL); break;
            case "exp":
            case "total_exp":
                Raise(PlayerEventType.EXPERIENCE);
                if (OnNeedAchievementsUpdate != null)
                    OnNeedAchievementsUpdate(this);
                break;
            case "food": Raise(PlayerEventType.FOOD); break;
            case "game_balance": Raise(PlayerEventType.GAME_BALANCE); break;
            case "real_balance": Raise(PlayerEventType.REAL_BALANCE); break;
            case "resources":
            // Both resources and essences raise ESSENCES.
            case "essences": Raise(PlayerEventType.ESSENCES); break;
            case "battle":
                Battles.Update(value);
                Raise(PlayerEventType.BATTLE);
                break;
            case "league":
                // A null league leaves the League model as it was; the energy keys below do the
                // same.
                if (value != null && !value.IsNull)
                    League.Update(value);
                break;
            case "energy":
            case "max_energy":
            case "last_energy_update_time":
                if (value != null && !value.IsNull)
                    EnergyModel.Update(key, value);
                // last_energy_update_time raises MAX_ENERGY too, since only the energy key itself
                // maps to ENERGY.
                Raise(key == "energy" ? PlayerEventType.ENERGY : PlayerEventType.MAX_ENERGY);
                break;
            case "battle_team": UpdateBattleTeam(); break;
            case "tournament":
                // A null tournament clears it. A missing config passes null to
                // DLFTournamentConfig.Parse.
                Tournament = value == null || value.IsNull ? null : new DLFTournament(
                    DLFTournamentConfig.Parse(value.HasProperty("config") ? value["config"] : null, Use<IDataCenter>().Definitions.DLFCommonDefinition),
                    DLFTournamentModel.Parse(value));
                break;
            case "item_storage":
                // Item ids are the property names of items, read with int.Parse, so a non-numeric
                // name throws FormatException. A missing items object gives an empty list.
                StorageItems = value != null && value.HasProperty("items") && value["items"].IsObject
                    ? value["items"].GetPropertyNames().Select(id => new DeferredItem(int.Parse(id), value["items"][id])).ToList()
                    : new List<DeferredItem>();
                break;
            // Only the "current" sub-object is passed on; null when gift_for_review or current is
            // absent.
            case "gift_for_review": GiftForReview.Update(value != null && value.HasProperty("current") ? value["current"] : null); break;
            case "month_daily_rewards": MonthDailyRewardModel.Update(value); break;
            case "friend_help":
                // Each friend id here gets a FriendInfo created if needed, and its Help is updated
                // from that friend's entry.
                if (value != null && value.IsObject)
                    foreach (string friend in value.GetPropertyNames())
                        Friend(new UserId(friend)).Help.Update(value[friend]);
                break;
            case "gifts":
                // Nothing is parsed here; listeners read the gifts from the state or from the
                // shared logic.
                if (OnFreeGiftsChanged != null)
                    OnFreeGiftsChanged();
                break;
            case "friends":
                if (value != null && value.IsObject)
                    foreach (string friend in value.GetPropertyNames())
                        UpdateFriend(new UserId(friend), value[friend]);
                if (OnLastWishTimeChanged != null)
                    OnLastWishTimeChanged();
                break;
            case "last_seen_banner_timestamp":
            case "last_time_news_seen":
                if (OnNewsTimestampChanged != null)
                    OnNewsTimestampChanged();
                break;
        }
    }

    /// <summary>A friend's times from the storage (player.friends.&lt;id&gt;: last_free_gift_time, last_wish_time, last_wish_gift_id).</summary>
    private void UpdateFriend(UserId id, AJSValue value)
    {
        FriendInfo info = Friend(id);
        // Missing fields reset to 0 or null rather than keeping their old values, because the
        // whole friend object is read again on each change.
        info.LastFreeGiftTime = value.HasProperty("last_free_gift_time") ? value["last_free_gift_time"].AsNumber : 0;
        info.LastWishTime = value.HasProperty("last_wish_time") ? value["last_wish_time"].AsNumber : 0;
        info.LastWishGiftId = value.HasProperty("last_wish_gift_id") ? value["last_wish_gift_id"].AsString : null;
        if (OnLastFreeGiftTimeChanged != null)
            OnLastFreeGiftTimeChanged(id);
    }

    private void Raise(PlayerEventType type)
    {
        if (OnValueChanged != null)
            OnValueChanged(new PlayerModelEvent(this, type));
    }

    private bool Flag(string key)
    {
        // True only when the key is present, not null and AsBool is true.
        return _state.HasProperty(key) && !_state[key].IsNull && _state[key].AsBool;
    }

    private double Number(string key)
    {
        // 0 when the key is absent or null, which the level-up check depends on for the first
        // load.
        return _state.HasProperty(key) && !_state[key].IsNull ? _state[key].AsNumber : 0;
    }

    public void Reset()
    {
        // Raises no events and leaves League and EnergyModel untouched. Subscribers stay attached.
        _state = Helper.JSON.ToValue("{}");
        BattleTeam = new List<int>();
        Tournament = null;
        StorageItems = new List<DeferredItem>();
        SentGifts.Clear();
        FriendInfos.Clear();
        FriendInviteDates.Clear();
        UnusedGifts.Clear();
        GiftForReview.Update(null);
        MonthDailyRewardModel.Update(null);
        Battles.ClearCurrentBattle();
    }

    public void Clear()
    {
        // Same as Reset.
        Reset();
    }
}
