/// <summary>
/// Declares a single parameterless GetReward operation for implementers to supply.
/// </summary>
public interface IAddReward
{
    void GetReward();
}
