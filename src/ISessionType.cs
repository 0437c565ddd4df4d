/*
 * Extends the user session contract with state saving, cache clearing and a last id.
 */
using Garsatia.SocialManagement;

public interface ISessionType :IUserSessionType, IServiceBase
{
    void SaveState();
    void ClearCache();
    string LastId { get; }
}
