/// <summary>
/// Shared logic loader service that can be notified of a group change.
/// </summary>
public interface ISharedLogicLoader : IASharedLogicLoader, IServiceBase, IResettable {

    void NotifyChandeGroup();

}
