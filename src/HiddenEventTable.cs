// HiddenEventTable: the hidden events among the loaded events, joined to Definitions.Events.
using System.Collections.Generic;
using System.Linq;
using GameData.Definitions.EventManager;

public class HiddenEventTable
{
    public HiddenEventTable(Dictionary<EventTypes, EventDefinition> events)
    {
        HiddenEvents = new Dictionary<EventTypes, HiddenEventDefinition>();
        if (events != null)
            foreach (var pair in events)
                if (pair.Value is HiddenEventDefinition)
                    HiddenEvents[pair.Key] = (HiddenEventDefinition)pair.Value;
    }

    public Dictionary<EventTypes, HiddenEventDefinition> HiddenEvents { get; private set; }

    /// <summary>The hidden events active now (the clock's time, in seconds).</summary>
    public IEnumerable<HiddenEventDefinition> GetActiveEvents()
    {
        double now = TimeProvider.Instance.GetTime() / 1000.0;
        return HiddenEvents.Values.Where(e => e.IsActive(now)).ToList();
    }
}
