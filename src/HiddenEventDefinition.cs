// HiddenEventDefinition: an event that starts only on its start conditions (an events.events entry of $metaType HiddenEvent).
public class HiddenEventDefinition : EventDefinition
{
    public HiddenEventDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Condition = typeId;
        if (hash.HasProperty("startConditions") && hash["startConditions"].Size > 0)
            Condition = hash["startConditions"][0]["type"].AsString;
    }

    /// <summary>The type of its first start condition (e.g. "claw"), else the event's key.</summary>
    public string Condition { get; private set; }
}
