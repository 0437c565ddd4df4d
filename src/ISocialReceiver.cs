/*
 * Declares the receiving side of platform social calls. Raw string results such as friend lists
 * and authentication outcomes arrive through the methods, and typed results are passed on through
 * the settable Action properties.
 */
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

public interface ISocialReceiver {
    Action<bool, bool> OnAuthenticatePlayerComplete { get; set; }
    Action<List<IUserProfile>> OnFriendsLoaded { get; set; }
    Action<CurrencyVO> OnCurrencyLoaded { get; set; }
    Action<string> OnPurchaseCallback { get; set; }
    Action<LoginData> OnLoginDataRecieved { get; set; }

    void OnFriendsReceived(string _stringImplementationOfFriendsArray);
    void InvokeFriendsLoaded(List<IUserProfile> _profiles);
    void OnAuthenticationComplete(string _result);
    void ParseFriends(string _inputString);
}
