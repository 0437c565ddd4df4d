// PackDefinition: one pack of the pack sale: its level range, time span, store products and discounted map items.
using System.Collections.Generic;
using Assets.Scripts.GameData.Definitions;

public class PackDefinition : BaseDefinition, ITimeRanged
{
    public PackDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        MinLevel = hash["min_level"].IsNull ? 0 : hash["min_level"].AsInt;
        MaxLevel = ConvertToNullable<int>(hash["max_level"]);
        Start = ConvertToNullable<double>(hash["start"]);
        End = ConvertToNullable<double>(hash["end"]);
        IapInfos = new List<string>();
        if (hash.HasProperty("iap"))
            foreach (var product in hash["iap"].ToList())
                IapInfos.Add(product.AsString);
        mDiscountTypeIds = hash.HasProperty("map_items") ? hash["map_items"].GetPropertyNames() : new List<string>();
    }

    private readonly List<string> mDiscountTypeIds;

    public int MinLevel { get; private set; }
    public int? MaxLevel { get; private set; }
    public double? Start { get; private set; }
    public double? End { get; private set; }
    /// <summary>The store product ids the pack is bought with.</summary>
    public List<string> IapInfos { get; private set; }
    /// <summary>The end in milliseconds, as TimeProvider counts; null when the pack never ends.</summary>
    public double? ExpiresDate { get { return End * 1000; } }

    /// <summary>The map items (type ids) the pack sells at a discount in the market (map_items).</summary>
    public List<string> GetDiscountTypeIds()
    {
        return mDiscountTypeIds;
    }

    public bool IsActive(double time)
    {
        return (Start == null || time >= Start) && (End == null || time < End);
    }
}
