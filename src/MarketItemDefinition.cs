// Stand-in for the game's MarketItemDefinition: a shop entry bought with real money, whose reward grows with the player's level (reward_multiplier, one value a level).
using System.Linq;

public class MarketItemDefinition : BaseDefinition
{
    public MarketItemDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        RewardMultiplier = hash.HasProperty("reward_multiplier")
            ? hash["reward_multiplier"].ToList().Select(v => (float)v.AsNumber).ToArray()
            : new float[0];
    }

    public float[] RewardMultiplier { get; private set; }
}
