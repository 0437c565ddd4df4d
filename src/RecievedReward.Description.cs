// A piece of RecievedReward: what an info dialog describes for the reward (its definition, when the reward is an object; null for a plain balance).
public partial class RecievedReward
{
    public IObjectDefinitionDescription Description
    {
        get { return Definition as IObjectDefinitionDescription; }
    }

    /// <summary>A dragon buff: the reward's definition is a DLFDragonBuffDefinition.</summary>
    public bool IsBuffed
    {
        get { return Definition is DLFDragonBuffDefinition; }
    }
}
