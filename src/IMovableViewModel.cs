/// <summary>
/// View-model contract that places a movable object into a target archipelago.
/// </summary>
public interface IMovableViewModel {
    void PutObject(IMovableObject objectToMove, string toArchipelagoId);
}
