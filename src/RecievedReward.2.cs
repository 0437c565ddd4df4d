// Stand-in piece of the game's RecievedReward: the text an info dialog shows for the reward.
public partial class RecievedReward
{
    public string Description
    {
        get { return Helper.GetName(this); }
    }
}
