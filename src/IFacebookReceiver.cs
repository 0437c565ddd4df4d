using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Provide the communication channel to the service from the native iOS code
/// Native iOS Callback is sent to an object with the specified name, calling  the method.
/// </summary>
public interface IFacebookReceiver : ISocialReceiver, IServiceBase
{
    /// <summary>
    /// Invokes the OnFacebookInvitableFriendsLoaded callback.
    /// </summary>
    Action<List<IUserProfile>> OnInvitableFriendsLoaded { get; set; }
    /// <summary>
    /// Receives the friends list as a string from native code; InvokeInvitableFriendsLoaded
    /// delivers profiles.
    /// </summary>
    void OnInvitableFriendsReceived(string stringImplementationOfFriendsArray);
    void InvokeInvitableFriendsLoaded(List<IUserProfile> profiles);
    /// <summary>
    /// Settable callback that receives a string when an invite succeeds.
    /// </summary>
    Action<string> InviteSuccessful { get; set; }
    /// <summary>
    /// Invokes the OnFacebookAuthenticationComplete callback
    /// </summary>
    void OnFacebookAuthenticationComplete(string id, string name, string accessToken, bool success, bool permissionChanged, bool isNewPermissionRequest);
    /// <summary>
    /// Drops the stored friend profiles.
    /// </summary>
    void ClearFriendsProfiles();
}
