/*
 * Describes one random egg: a float for each dragon key and a chanceIfPresent value. It can be
 * filled directly by a constructor or parsed from JSON.
 */
using System.Collections.Generic;

public class RandomDragonEggDefinition : BaseDefinition
{
    private const string DRAGONS_PROPERTY = "dragons";
    private const string CHANCE_IF_PRESENT_PROPERTY = "chance_if_present";

    public Dictionary<string, float> dragons;
    public float chanceIfPresent;

    public RandomDragonEggDefinition(string typeId) : base(typeId)
    {
    }

    public RandomDragonEggDefinition(string typeId, Dictionary<string, float> dragons, float chanceIfPresent) : base(typeId)
    {
        this.dragons = dragons;
        this.chanceIfPresent = chanceIfPresent;
    }

    public RandomDragonEggDefinition(string typeId, AJSValue hash) : base(typeId)
    {
        Parse(hash);
    }

    /// <summary>
    /// Each field is set only when its key exists, so a missing "dragons" leaves the map null and
    /// chanceIfPresent stays 0.
    /// </summary>
    protected void Parse(AJSValue hash)
    {
        if (hash.HasProperty(DRAGONS_PROPERTY))
        {
            dragons = new Dictionary<string, float>();
            foreach (string dragonDef in  hash[DRAGONS_PROPERTY].GetPropertyNames())
            {
                dragons.Add(dragonDef, (float) hash[DRAGONS_PROPERTY][dragonDef].AsNumber); 
            }
        }
        if (hash.HasProperty(CHANCE_IF_PRESENT_PROPERTY))
        {
            chanceIfPresent = ((float) hash[CHANCE_IF_PRESENT_PROPERTY].AsNumber); 
        }
    }
}
