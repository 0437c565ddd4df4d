// MarketSaleDefinition: the market sale (events.market, and the MarketSale event): an event whose map item overrides change price, buyability and level.
using Common.Models;

public class MarketSaleDefinition : EventDefinition
{
    public MarketSaleDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
    }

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
