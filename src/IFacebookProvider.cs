using System.Collections.Generic;
using System;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Provides access to the Facebook social API.
/// </summary>
public interface IFacebookProvider : IServiceBase
{
    /// <summary>
    /// Gets the name of the user.
    /// </summary>
    /// <value>The name of the user.</value>
    string UserName { get; }

    /// <summary>
    /// Gets a value indicating whether the user is authenticated.
    /// </summary>
    /// <value><c>true</c> if authenticated; otherwise, <c>false</c>.</value>
    bool Authenticated { get; }

    /// <summary>
    /// Facebook user id as a plain string, kept apart from the game's own UserId type used
    /// elsewhere in the client.
    /// </summary>
    string UserId { get; }

    /// <summary>
    /// UnInits the facebook provider.
    /// </summary>
    void UnInit();
    /// <summary>
    /// Closes the invite dialog opened by InviteFriend; InviteFriend's onClose callback is how
    /// callers learn that the dialog has gone.
    /// </summary>
    void DismissInviteDialog();

    /// <summary>
    /// Invokes the Authenticate method to authenticate the user.
    /// </summary>
    void Authenticate(Action<bool, bool> facebookAuthCallback, bool b);

    /// <summary>
    /// Determines whether this instance has all the required permissions.
    /// </summary>
    /// <returns><c>true</c> if this instance has all the required permissions; otherwise, <c>false</c>.</returns>
    bool IsAllPermissionGranted();

    /// <summary>
    /// Sends batched requests to receive the users profile, the current set of games
    /// friends that have also authenticated, and the set of the users invitable friends.
    /// </summary>
    void TryResumeSession(Action<bool, bool> onSessionResumeCallback);


    /// <summary>
    /// Opens the facebook Invite dialog and provides users friendsId who should receive invite
    /// </summary>
    void InviteFriend(string friendId, string name, Action onClose);

    /// <summary>
    /// Try to get friends facebook-avatars this user
    /// </summary>    
    void GetFriends(Action<List<IUserProfile>> onFriendsLoaded);

    /// <summary>
    /// The user was successfully logged out.
    /// </summary>
    void LogOut();

    /// <summary>
    /// access token for FB we are logged in. String
    /// </summary>
    /// <value>token.</value>
    string AccessToken { get; }
}
