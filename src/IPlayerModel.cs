/*
 * Player model gathering profile, currencies and resources, level and experience, battle team,
 * gifts, friends, news timestamps and the league, tournament and energy sub-models. Changes are
 * announced through many events, most without arguments, so listeners must read the properties
 * they need. It also parses sent-gift data from AJSValue and answers affordability and upgrade
 * questions.
 */
using System;
using System.Collections.Generic;
using Common.Models;
using Guilds.Models;

public interface IPlayerModel : IResettable, IDataCenterModel, Parsing.INotifyingEntity, IClearable {

    event Action<IPlayerModel> OnNeedAchievementsUpdate;
    event Action<PlayerModelEvent> OnValueChanged;
    event Action<IPlayerModel> OnStorageChanged;
    event Action OnNewsTimestampChanged;
    event Action OnReceivedGiftChanged;
    event Action OnFreeGiftsChanged;
    event Action<UserId> OnLastFreeGiftTimeChanged;
    event Action OnLastWishTimeChanged;
    event Action OnGiftReceived;
    event Action OnTeamChanged;
    event Action OnLevelUp;
    event Action OnSentGiftsUpdated;

    ServiceInfoProxy<UnusedGiftInfo> UnusedGifts { get; }

    bool HasFirstTimeGameCenterReward { get; }
    bool HasFirstTimeFacebookReward { get; }
    bool HasFirstTimeFormedDragonTeam { get; }

    int ResourceStorageLevel { get; }

    string Name { get; }

    long TotalExp { get; }

    long DragonCount { get; }

    OptionsModel OptionsModel { get; }

    long LastSeenBannerTimestamp { get; }
    long LastTimeNewsSeen { get; }
    GiftForReviewModel GiftForReview { get; }

    List<int> BattleTeam { get; }

    Dictionary<string, int> SentGifts {
        get;
    }

    bool IsAppUser { get; }

    ICollection<DeferredItem> StorageItems {
        get;
    }

    bool HasTeam { get; }

    /// <summary>
    /// Combined currency values, alongside the separate Food, GameBalance and RealBalance figures.
    /// </summary>
    GameCurrency PlayerValues { get; }
    GameCurrency Resources { get; }
    int Level { get; }
    long Experience { get; }
    long Food { get; }
    long GameBalance { get; }
    long RealBalance { get; }

    bool CheckDragonIsInTeam(int dragonId);

    long CountResources();

    /// <summary>
    /// Turns an AJSValue into a map from string key to int count.
    /// </summary>
    Dictionary<string, int> ParseSentGifts(AJSValue value);

    long GetFriendInviteDate(UserInfo user);

    /// <summary>
    /// dragonsObjectModels defaults to null, so the team can be updated without passing any
    /// dragons.
    /// </summary>
    void UpdateBattleTeam(DragonObjectModel[] dragonsObjectModels = null);

    void UpdateSentGifts();

    FriendInfo GetFriendInfo(UserId hybridId);

    Battles Battles {get;}

    float GetExpForCurrentLevel(LevelTableDefinition definition);

    string GetHint(LevelTableDefinition definition);

    DLFEnergyModel EnergyModel { get; }

    DLFLeagueModel League { get; }

    DLFTournament Tournament { get; }

    bool CanUpgrade(MapObjectDefinition definition);

    bool CanBuy(GameCurrency cost);
    /// <summary>
    /// Gives the gap for a cost as a GameCurrency, paired with CanBuy for the same cost.
    /// </summary>
    GameCurrency GetCostDifference(GameCurrency cost);

    MonthDailyReward.MonthDailyRewardModel MonthDailyRewardModel { get; }

    FriendInfo CurrentFriendInfo { get; }

    int TotalGiftsRemaining { get; }

    long TimeTillNextFreeGift {get;}

    Dictionary<UserId, FriendInfo> FriendInfos { get; }

    bool IsFriendWishesGift(UserId friendId, string giftId);
    Dictionary<string, long> FriendInviteDates { get; }

    /// <summary>
    /// Unlike most events here, it carries the friend's UserId.
    /// </summary>
    event Action<UserId> OnIncomingWishTimeChanged;
}
