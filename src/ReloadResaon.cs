/// <summary>
/// Reasons the app can be reloaded, each tagged with a Message attribute that holds readable text
/// for that reason. The causes include server instructions, session problems, a pause past a time
/// limit, an accepted error dialog, and account changes for Game Center, Facebook, Amazon and GPG.
/// Others are language or locale issues, client version checks, a dead server and content loading
/// errors. AmazonLogOut and LogoutFromAmazon carry the same message text, so code that reads only
/// the message cannot tell them apart. Values follow declaration order from 0.
/// </summary>
public enum ReloadResaon {
    [Message("reload by server message")]
    ByServer,
    [Message("Session receiver")]
    BySessionReceiver,
    [Message("OnApplicationPause (by time)")]
    PauseTimeLimit,
    [Message("Pressed OK in error dialog")]
    NativeDialogErrorAccepted,
    [Message("Session info is null try receive it again")]
    NoSessionInfo,
    [Message("1005 Error")]
    Error1005,
    [Message("Connected from achievements")]
    ConnectedFromAchievements,
    [Message("Language changed")]
    LanguageChanged,
    [Message("GC connected from \"no friends\" widget")]
    GCNoFriends,
    [Message("Logged out from amazon")]
    AmazonLogOut,
    [Message("Facebook connected")]
    FacebookConnected,
    [Message("Facebook new permission")]
    FacebookNewPermission,
    [Message("Facebook Connected from friends GUI")]
    FacebookConnectedFromFriendsGUI,
    [Message("Facebook logout")]
    FacebookLogout,
    [Message("Connected from friends GUI")]
    GCConnectedFromFriendsGUI,
    [Message("Logged out from amazon")]
    LogoutFromAmazon,
    [Message("GC Connected from achievements")]
    GCConnectedFromAchievements,
    [Message("Reload cause bad korean locale")]
    BadKoreanLocale,
    [Message("Deprecated client version")]
    DepricatedClientVersion,
    [Message("Update version accepted")]
    UpdateVersionAccepted,
    [Message("Server is dead")]
    ServerIsDead,
    [Message("Content loading error")]
    ContentLoadError,
    [Message("GPG Signout")]
    GPGSignOut,
    [Message("On GPG new user authentication ")]
    GPGAuth,
    [Message("Changed GC account")]
    GcAccountChanged
}
