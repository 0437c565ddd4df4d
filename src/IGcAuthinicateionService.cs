/// <summary>
/// Single entry point; callers invoke Authinicate to start authentication.
/// </summary>
public interface IGcAuthinicateionService : IServiceBase
{
    /// <summary>
    /// Auth.
    /// </summary>
    void Authinicate();
}
