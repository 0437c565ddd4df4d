// EventDefinition: an event (events.events.<type>): its conditions, extra data and lifetime.
using System;
using System.Collections.Generic;
using Assets.Scripts.GameData.Definitions;

public class EventDefinition : BaseDefinition, ITimeRanged
{
    public EventDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        EventId = hash.HasProperty("event_id") ? hash["event_id"].AsString : typeId;
        Extra = hash["extra"];
        IconId = Extra.HasProperty("icon_id") ? Extra["icon_id"].AsString : null;
        mPeriods = new List<KeyValuePair<double?, double?>>();
        if (hash.HasProperty("conditions"))
            foreach (var condition in hash["conditions"].ToList())
                if (condition["type"].AsString == "period")
                    mPeriods.Add(new KeyValuePair<double?, double?>(ConvertToNullable<double>(condition["start"]), ConvertToNullable<double>(condition["end"])));
        if (Extra.HasProperty("lifetime"))
            ActiveLifetime = new Lifetime(Extra["lifetime"], this);
        MapItemOverrides = new Dictionary<string, MarketSaleDefinition.MapItemOverrideDefinition>();
        AJSValue overrides = hash.HasProperty("map_items") ? hash["map_items"] : Extra.HasProperty("map_items") ? Extra["map_items"] : null;
        if (overrides != null)
            foreach (var id in overrides.GetPropertyNames())
                MapItemOverrides[id] = new MarketSaleDefinition.MapItemOverrideDefinition(overrides[id]);
    }

    private readonly List<KeyValuePair<double?, double?>> mPeriods;

    public string EventId { get; private set; }
    public AJSValue Extra { get; private set; }
    public string IconId { get; private set; }
    public Lifetime ActiveLifetime { get; private set; }
    /// <summary>The map items (by type id) whose price, buyability or level the event changes (map_items).</summary>
    public Dictionary<string, MarketSaleDefinition.MapItemOverrideDefinition> MapItemOverrides { get; private set; }

    /// <summary>The end of the last period in milliseconds, as TimeProvider and the shared logic's conditions count; null when the event never ends.</summary>
    public double? ExpiresDate
    {
        get
        {
            double? end = null;
            foreach (var period in mPeriods)
            {
                if (period.Value == null) return null;
                if (end == null || period.Value > end) end = period.Value;
            }
            return end;
        }
    }

    /// <summary>
    /// Active at time (seconds) when every "period" condition holds (start inclusive, end exclusive). The other
    /// condition types read the player's state, which the shared logic checks; here they count as holding.
    /// </summary>
    public bool IsActive(double time)
    {
        foreach (var period in mPeriods)
            if ((period.Key != null && time < period.Key) || (period.Value != null && time >= period.Value))
                return false;
        return true;
    }

    public class Lifetime
    {
        private readonly EventDefinition mOwner;

        public Lifetime(AJSValue hash, EventDefinition owner)
        {
            Duration = hash["duration"].IsNull ? 0 : hash["duration"].AsNumber;
            mOwner = owner;
        }

        public double Duration { get; private set; }

        /// <summary>Until the end of the event's periods (none left after it); the whole Duration when they never end.</summary>
        public TimeSpan GetTimeLeft()
        {
            double? end = mOwner.ExpiresDate;
            if (end == null)
                return TimeSpan.FromMilliseconds(Duration);
            return TimeSpan.FromMilliseconds(Math.Max(end.Value - TimeProvider.Instance.GetTime(), 0));
        }
    }
}
