/// <summary>
/// Updates the player name, including after Facebook or Game Center sign-in.
/// </summary>
public interface IPlayerNameProvider : IServiceBase {
    void UpdatePlayerName();
    void OnAuthenticatedInFacebook(string userName);
    void OnAuthenticatedInGc(string userName);
}
