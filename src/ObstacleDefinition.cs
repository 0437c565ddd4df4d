/*
 * Adds an optional cleaning cost to a map object. CleanCost is built only when clean_cost is
 * present and its value is non-null; otherwise it stays null.
 */
using Common.Models;
using UnityEngine;

public class ObstacleDefinition : MapObjectDefinition
{
    public ObstacleDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Parse(hash);
    }

    public GameCurrency CleanCost { get; private set; }

    private void Parse(AJSValue hash)
    {
        if (hash.HasProperty("clean_cost"))
        {
            AJSValue props = hash.GetProperty("clean_cost");
            if (props != null)
                CleanCost = new GameCurrency(props);
        }
    }
}
