/*
 * Declares social state for the map being shown: its owner, home-or-friend flags and
 * MapSocialState. Currency, price points and leaderboards are loaded through methods that take
 * completion callbacks.
 */
using System.Collections.Generic;
using Guilds.Models;

public interface ISocialManager : IModelService, IResettable {
    bool IsAtHome { get; }
    bool IsAtFriend { get; }
    UserId MapOwnerId { get; }
    void LoadCurrency(System.Action onCurrencyLoaded);
    void GetPricepoints(System.Action onPricepointsLoaded);
    void SetNewMapOwner(UserId newId);
    void ApplyMapOwner(string mapOwnerId = null);
    /// <summary>
    /// forceReload defaults to false, so a caller has to pass true to ask for a reload.
    /// </summary>
    void GetLeaderboards(System.Action onLeaderboardsLoaded, bool forceReload = false);
    MapSocialState MapState { get; }
    event System.Action OnMapStateChanged;
    event System.Action OnFriendsUpdate;
    bool FBLoginInProgress { get; set; }
    List<PricepointVO> Pricepoints { get; }
    CurrencyVO Currency { get; }
    bool FriendsAreLoading { get; }
}
