/// <summary>
/// Exposes a shared IAddReward instance through a static read-only property.
/// </summary>
public class AdRewardManager
{
    public AdRewardManager()
    {
    }

    private static IAddReward reward = null;

    public static IAddReward AdReward
    {
        get
        {
            return reward;
        }
    }
}
