/// <summary>
/// Read-only reward properties: integer amount, sprite-view flag, icon ID and name.
/// </summary>
public interface IRewardData
{
    int Amount { get; }
    bool IsSpriteView { get; }
    string IconID { get; }
    string Name { get; }
}
