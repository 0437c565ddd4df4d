// Stand-in for the game's RewardDefinition: a reward: the amounts it gives (resources) and the items, as the shared logic pays them.
using System.Collections.Generic;
using Common.Models;

public class RewardDefinition : BaseDefinition
{
    public RewardDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Hash = hash;
        Resources = new GameCurrency(hash, true);
        Items = new List<string>();
        if (hash.HasProperty("items"))
            foreach (var item in hash["items"].ToList())
                Items.Add(item.AsString);
    }

    /// <summary>The reward as the definitions give it, for the readers that hand it on to the shared logic.</summary>
    public AJSValue Hash { get; private set; }
    public GameCurrency Resources { get; private set; }
    public List<string> Items { get; private set; }
}
