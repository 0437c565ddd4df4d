/// <summary>
/// Exposes home and friend location flags and the map owner id.
/// </summary>
public interface ILocationService : IContainerOwner
{
    bool IsAtHome { get; }
    bool IsAtFriend { get; }
    string MapOwnerId { get; }
}
