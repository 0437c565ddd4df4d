/// <summary>
/// Map screen entry with an item id, a default action and a view ownership check.
/// </summary>
public interface IScreenMapObject {
    int ItemId { get; }
    void MakeDefaultAction();
    bool IsOwnerOfView(IMapObjectView view);
}
