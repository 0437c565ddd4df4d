// Stand-in for the game's PackDefinition: one pack of the pack sale: its level range, time span and store products.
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
    }

    public int MinLevel { get; private set; }
    public int? MaxLevel { get; private set; }
    public double? Start { get; private set; }
    public double? End { get; private set; }
    /// <summary>The store product ids the pack is bought with.</summary>
    public List<string> IapInfos { get; private set; }

    public bool IsActive(double time)
    {
        return (Start == null || time >= Start) && (End == null || time < End);
    }
}
