// Stand-in for the game's MarketSaleDefinition: the market sale (events.market, and the MarketSale event): per-item overrides of price, buyability and level.
using System.Collections.Generic;
using Common.Models;

public class MarketSaleDefinition : EventDefinition
{
    public MarketSaleDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        MapItemOverrides = new Dictionary<string, MapItemOverrideDefinition>();
        AJSValue overrides = hash.HasProperty("map_items") ? hash["map_items"] : Extra["map_items"];
        foreach (var id in overrides.GetPropertyNames())
            MapItemOverrides[id] = new MapItemOverrideDefinition(overrides[id]);
    }

    public Dictionary<string, MapItemOverrideDefinition> MapItemOverrides { get; private set; }

    public class MapItemOverrideDefinition
    {
        public MapItemOverrideDefinition(AJSValue hash)
        {
            Buyable = hash.HasProperty("buyable") ? (bool?)hash["buyable"].AsBool : null;
            BuyCost = hash.HasProperty("buy_cost") ? new GameCurrency(hash["buy_cost"], true) : null;
            MinAvailableLevel = hash.HasProperty("min_available_level") ? (int?)hash["min_available_level"].AsInt : null;
        }

        public bool? Buyable { get; private set; }
        public GameCurrency BuyCost { get; private set; }
        public int? MinAvailableLevel { get; private set; }
    }
}
