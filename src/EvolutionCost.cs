/*
 * Holds the evolution cost table as rows indexed by element count minus one. Each row holds
 * columns indexed by how many evolutions the dragon has had. CalculateEvolutionCost picks a cell,
 * adds essences for the dragon's element types, and scales only the gold part by the
 * evolution_cost perk.
 */
using Common.Models;
using DLFUtils;
using UnityEngine;

public class EvolutionCost
{

    /// <summary>
    /// The table is jagged, so rows may have different lengths.
    /// </summary>
    private EvolutionCostDefiniton[][] CostsList;

    public EvolutionCost(AJSValue hash)
    {
        var elementsTypesHash = hash.ToList();
        CostsList = new EvolutionCostDefiniton[elementsTypesHash.Count][];
        for (int i = 0; i < elementsTypesHash.Count; i++)
        {
            var evolutionsCountHash = elementsTypesHash[i].ToList();
            CostsList[i] = new EvolutionCostDefiniton[evolutionsCountHash.Count];
            for (int j = 0; j < evolutionsCountHash.Count; j++)
            {
                CostsList[i][j] = new EvolutionCostDefiniton(evolutionsCountHash[j]);
            }
        }
    }

    /// <summary>
    /// Counting cost of evolution based on definition and player's perks.
    /// </summary>
    public GameCurrency CalculateEvolutionCost(IDataCenter dataCenter, DragonObjectModel selectedDragon)
    {
        int elementsCount = selectedDragon.ElementCount;
        int evolutionCount = selectedDragon.EvolutionCounter;

        if(elementsCount <= 0)
            DebugLogs.D.LogError("Common","Wrong dragon elements count param : " + elementsCount);

        // A dragon with one element uses row 0, so the row is ElementCount - 1.
        elementsCount = elementsCount - 1;

        if(elementsCount >= CostsList.Length)
            DebugLogs.D.LogError("Common","Elements count definition not exist in common_data.evolution_cost : " + elementsCount);

        if(evolutionCount >= CostsList[elementsCount].Length)
            DebugLogs.D.LogError("Common", "Evolutions count definition not exist in common_data.evolution_cost[" + elementsCount + "] : " + evolutionCount);

        var def = CostsList[elementsCount][evolutionCount];
        var perkModifier = 1f;
        PerkDefinition perkDef;
        // The modifier is 1 minus perk count times perk value over 100. For example, two perks of
        // value 10 give 0.8.
        if (dataCenter.Definitions.PerksTableDefinition.PerkDefinitions.TryGetValue("evolution_cost", out perkDef))
        {
            perkModifier -= selectedDragon.GetPerkCount("evolution_cost") * perkDef.Value / 100f;
        }
        // The cell's resources plus the elemental essences for the dragon's element types.
        var cost = def.resources + DLFUtility.calculateElementalEssences(dataCenter, selectedDragon.Definition.ElementTypes, def.elementalEssences);
CustomLogger.LogDebug("CalculateEvolutionCost "+cost.ToString(),string.Empty);
// Gold is multiplied and rounded up: 123 × 0.8 = 98.4 becomes 99.
cost.Set(MarketCategoriesFilters.Gold,Mathf.CeilToInt(cost.Get(MarketCategoriesFilters.Gold) * perkModifier));
CustomLogger.LogDebug("CalculateEvolutionCost "+cost.ToString(),string.Empty);
        return cost;
    }
}
