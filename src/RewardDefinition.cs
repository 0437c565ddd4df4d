// RewardDefinition: a reward: the amounts it gives (resources) and the items, as the shared logic pays them.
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
        if (hash.HasProperty("dragons"))
        {
            DragonsReward = new List<string>();
            foreach (var dragon in hash["dragons"].ToList())
                DragonsReward.Add(dragon.AsString);
        }
    }

    /// <summary>The reward as the definitions give it, for the readers that hand it on to the shared logic.</summary>
    public AJSValue Hash { get; private set; }
    public GameCurrency Resources { get; private set; }
    public List<string> Items { get; private set; }

    /// <summary>The experience, coins, food and gems the reward gives (exp, game_balance, food, real_balance); null when it gives none.</summary>
    public long? ExpReward { get { return Amount("exp"); } }
    public long? GameBalanceReward { get { return Amount(GameCurrency.GAME_BALANCE_ID); } }
    public long? FoodReward { get { return Amount("food"); } }
    public long? RealBalanceReward { get { return Amount(GameCurrency.REAL_BALANCE_ID); } }

    /// <summary>The dragon types the reward gives (dragons); null when it gives none.</summary>
    public List<string> DragonsReward { get; private set; }

    /// <summary>The map items the reward gives (items); null when it gives none.</summary>
    public List<string> BuildingsReward
    {
        get { return Items.Count > 0 ? Items : null; }
    }

    private long? Amount(string name)
    {
        return Resources.Names.Contains(name) ? Resources.Get(name) : (long?)null;
    }
}
