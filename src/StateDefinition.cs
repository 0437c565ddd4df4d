// StateDefinition: one state of a map item (its states list).
using System.Collections.Generic;

public class StateDefinition : BaseDefinition
{
    public StateDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Duration = ConvertToNullable<int>(hash["duration"]);
        CantSpeedUp = hash.HasProperty("cant_speed_up") && hash["cant_speed_up"].AsBool;
        ViewEffects = new List<string>();
        if (hash.HasProperty("view_effects"))
            foreach (var effect in hash["view_effects"].ToList())
                ViewEffects.Add(effect.AsString);
    }

    /// <summary>Seconds the state lasts; null for a state without a time.</summary>
    public int? Duration { get; private set; }
    public bool CantSpeedUp { get; private set; }
    public List<string> ViewEffects { get; private set; }
}
