/*
 * Turns a JSON list into DailyRewardDefinition objects, one per element, in list order.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyRewardsDefinition : BaseDefinition
{
    
    public DailyRewardsDefinition(string typeId, AJSValue hash, IDefGenerator generator) :
        base( typeId, null, generator)
    {
        Parse(hash);
    }

    public List<DailyRewardDefinition> DailyRewardDefinitions { get; private set; }

    private void Parse(AJSValue hash)
    {
        DailyRewardDefinitions = new List<DailyRewardDefinition>();
        var def = hash.ToList();

        foreach (var daily in def)
        {
            // Each element is built through the generator with an empty type id.
            var dailyDef = _defGenerator.GenerateDefinition<DailyRewardDefinition>(string.Empty, daily);
            DailyRewardDefinitions.Add(dailyDef);
        }
    }

}
