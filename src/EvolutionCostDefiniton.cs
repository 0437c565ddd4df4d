/*
 * Reads one cell of the evolution cost table: a resource amount and a count of elemental essences.
 */
using Common.Models;
using JetBrains.Annotations;

public class EvolutionCostDefiniton
{
    public EvolutionCostDefiniton(AJSValue hash)
    {
        resources = new GameCurrency(hash["resources"], true);
        elementalEssences = hash["elemental_essences"].AsInt;
    }

    [NotNull]
    public GameCurrency resources { get; private set; }

    public int elementalEssences { get; private set; }
}
