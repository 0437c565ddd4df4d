/*
 * Collects random egg definitions keyed by egg id, either passed in ready-made or parsed from a
 * JSON object.
 */
using System.Collections.Generic;

public class RandomEggsDefinition : BaseDefinition
{
    private const string EGGS_PROPERTY = "eggs";

    public Dictionary<string, RandomDragonEggDefinition> eggs;

    public RandomEggsDefinition()
    {
    }

    public RandomEggsDefinition(Dictionary<string, RandomDragonEggDefinition> eggs)
    {
        this.eggs = eggs;
    }

    public RandomEggsDefinition(AJSValue hash)
    {
        Parse(hash);
    }

    protected void Parse(AJSValue hash)
    {
        eggs = new Dictionary<string, RandomDragonEggDefinition>();
        foreach (var eggId in hash.GetPropertyNames())
        {
            // Each egg is parsed with its own id as its type id.
            eggs.Add(eggId, new RandomDragonEggDefinition(eggId, hash[eggId]));
        }
    }
}
