// MarketItemDefinition: a shop entry bought with real money (market.wealth.<id>), whose reward per unit of price grows with the player's level (reward.USD, one value a level, the table the shared logic's payments fall back to).
using System.Linq;

public class MarketItemDefinition : BaseDefinition
{
    public MarketItemDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        RewardMultiplier = hash.HasProperty("reward")
            ? hash["reward"]["USD"].ToList().Select(v => (float)v.AsNumber).ToArray()
            : new float[0];
    }

    public float[] RewardMultiplier { get; private set; }
}
