/*
 * Declares the player's social identity and connections across Game Center, Facebook and the
 * game's own account. It covers authentication, permission requests and logout, friend lookup and
 * invitations, currency and price point loading, and opening help or community pages. Most
 * operations report back through Action callbacks instead of return values, so from the caller's
 * side their results arrive later.
 */
using System;
using System.Collections.Generic;
using Guilds.Models;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public interface ISocialUser : IModelService {
    void OpenUrl(string url);
    /// <summary>
    /// Friends are keyed by SocialLinkId, and the two IsFriend overloads accept either a
    /// SocialLinkId or a UserId.
    /// </summary>
    Dictionary<SocialLinkId, UserInfo> Friends { get; }
    SocialLinkId SocialLinkId { get; }
    SocialNetwork SocialCode { get; }
    void ClearFriends();
    void SetFriendsNewInstance();
    void CleanFriendList(SocialNetwork socialType);
    bool IsFriend(SocialLinkId socialLinkId);
    bool IsFriend(UserId socialLinkId);
    void UpdatePlayerName();
    /// <summary>
    /// Follows the Try pattern: the bool result says whether a friend was found, and the friend
    /// comes back through the out parameter.
    /// </summary>
    bool TryFindFriend(UserId hybridId, out UserInfo userInfo);
    void OpenFAQUrl();
    void OpenForumUrl();
    void OpenMoreGamesUrl();
    void OpenFanPageUrl();
    void AuthenticateInGameCenter(Action<bool> callback, bool loginTimeoutCheck = false);
    /// <summary>
    /// The two-bool callback shape is shared by the Facebook authentication, permission request,
    /// session resume and connection methods.
    /// </summary>
    void AuthenticateInFacebook(Action<bool, bool> callback);
    bool IsGcAccountChanged();
    bool AuthenticatedInDragonsWorld { get; }
    bool AuthenticatedInGameCenter { get; }
    bool AuthenticatedInFacebook { get; }
    /// <summary>
    /// Has two overloads. This one targets a single friend by link id and name, while the other
    /// takes no target and has an optional forceGCInvite flag that defaults to false. Both accept
    /// an optional completion callback.
    /// </summary>
    void InviteFriends(SocialLinkId friendLinkId, string name, Action onInviteFriendsComplete = null);
    void GetGameCenterFriends(Action<List<IUserProfile>> onFriendsLoaded);
    void GetFacebookFriends(Action<List<IUserProfile>> onFriendsLoaded);
    void InviteFriends(Action onInviteFriendsComplete = null, bool forceGCInvite = false);
    bool IsAllPermissionGranted();
    void RequestNewPermissionInFacebook(Action<bool, bool> callback);
    void ReportFriendInvites();
    void ResumeSessionInFacebook(Action<bool, bool> callback);
    void FacebookConnection(Action<bool, bool> callback);
    void SilentAuth();
    void SaveCurrentId();
    void DismissDialogs();
    void LogoutGC(Action<bool> callback);
    void CheckAuthorized(Action<bool> authStateChecked);
    void GetCurrency(Action<CurrencyVO> _onCurrencyLoaded);
    void GetPricepoints(Action<List<PricepointVO>> _onPricepointsLoaded);
    void Uninit();

    string FacebookId { get; }
    string AccessToken { get; }

    void LogoutFacebook();
    string userName { get; }
    string gender { get; }
    string id { get; }
    bool isFriend { get; }
    UserState state { get; }
    Texture2D image { get; }
    List<SocialNetwork> socials { get; }

    bool CanInviteFriends { get; }
    bool FriendsAreAvailable { get; }
    bool FriendsAreLoading { get; }
}
