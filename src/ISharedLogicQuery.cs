/*
 * Declares one entry point for shared game-rule queries. Nested query groups from SharedLogicQuery
 * cover areas such as armors, amulets, league, map, dragons, player and tokens. The direct methods
 * answer invite-gift limits and rewards and turn a GameCurrency cost into an int.
 */
using System.Collections.Generic;
using Common.Models;

public interface ISharedLogicQuery : IModelService {
    SharedLogicQuery.ArmorsQueries Armors { get; }
    SharedLogicQuery.AmuletsQueries Amulets { get; }
    SharedLogicQuery.LeagueQueries League { get; }
    SharedLogicQuery.MapQueries Map { get; }
    SharedLogicQuery.DragonQueries Dragons { get; }
    SharedLogicQuery.PlayerQueries Player { get; }
    SharedLogicQuery.TokenQueries Tokens { get; }
    SharedLogicQuery.MonthDailyRewardQueries MonthDailyReward { get; }
    SharedLogicQuery.UnityAds Ads { get; }
    bool HasReachedInviteGiftsPerDayLimit();
    bool HasReachedInviteForUserLimit();
    GameCurrency GetInviteGiftReward();
    Dictionary<string, string> GetInviteGiftData();
    int CalculateMissingResourcesRealBalanceCost(GameCurrency cost);
}
