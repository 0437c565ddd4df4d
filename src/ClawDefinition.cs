// ClawDefinition: the claw event settings (events.claw): how many habitat taps start it and how long a claw lasts.
public class ClawDefinition : BaseDefinition
{
    public ClawDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        MinClicks = hash["min_clicks"].IsNull ? 0 : hash["min_clicks"].AsInt;
        MaxClicks = hash["max_clicks"].IsNull ? 0 : hash["max_clicks"].AsInt;
        ClawDuration = hash["claw_duration"].IsNull ? 0 : hash["claw_duration"].AsNumber;
    }

    public int MinClicks { get; private set; }
    public int MaxClicks { get; private set; }
    /// <summary>How long a picked claw lasts, in the clock's milliseconds like its pick time (claw_duration).</summary>
    public double ClawDuration { get; private set; }
}
