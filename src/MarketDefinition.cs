// MarketDefinition section: the market table (market); its wealth entries are the in-app shop items (market.wealth, as the shared logic's payments read them).
using System.Collections.Generic;

public class MarketDefinition : BaseDefinition
{
    public MarketDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Wealth = new Dictionary<string, MarketItemDefinition>();
        if (!hash.HasProperty("wealth"))
            return;
        foreach (string id in hash["wealth"].GetPropertyNames())
            Wealth[id] = generator.GenerateDefinition<MarketItemDefinition>(id, hash["wealth"][id]);
    }

    /// <summary>The in-app items by their product's type id.</summary>
    public Dictionary<string, MarketItemDefinition> Wealth { get; private set; }
}
