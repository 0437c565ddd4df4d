using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A habitat: its dragons earn gold at Rate a minute up to the definition's MaxCash; the server
/// keeps {cash, cash_time}.
/// </summary>
public class HabitatMapObjectModel : DragonLocationModel
{
    public HabitatMapObjectModel(MapObjectDefinition definition, IServiceContainer container, AJSValue hash) : base(definition, container, hash)
    {
    }

    public int TempCash { get; private set; }
    public DateTime CashChangedTime { get; private set; }
    public int MaxCash { get { return ((HabitatDefinition)Definition).MaxCash; } }
    /// <summary>Gold a minute, as the server sends it in "rate".</summary>
    public double Rate { get; private set; }

    public override void Parse(AJSValue hash)
    {
        base.Parse(hash);
        TempCash = hash.HasProperty("cash") ? hash["cash"].AsInt : 0;
        Rate = hash.HasProperty("rate") ? hash["rate"].AsNumber : 0;
        CashChangedTime = DateTime.Now;
    }

    public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
    {
        base.HandleContextEvent(splitPropertyName, propertyValue);
        if (splitPropertyName.Length == 4 && splitPropertyName[3] == "cash")
        {
            TempCash = propertyValue.IsNull ? 0 : propertyValue.AsInt;
            CashChangedTime = DateTime.Now;
        }
        else if (splitPropertyName.Length == 4 && splitPropertyName[3] == "rate")
            Rate = propertyValue.IsNull ? 0 : propertyValue.AsNumber;
    }

    // Dragons busy with an activity at this habitat.
    public List<DragonObjectModel> ActiveDragons
    {
        get { return Container.Use<IDataCenter>().ModelsPool.Dragons.Where(d => d.ActivityLocationId == ItemId).ToList(); }
    }

    public int GetCurrentMoney()
    {
        return Math.Min(MaxCash, TempCash + (int)(Rate * (DateTime.Now - CashChangedTime).TotalMinutes));
    }
}
