/*
 * Builds a map object definition that adds an optional float breed time multiplier, read from the
 * breed_time_multiplier hash key once the base constructor has run.
 */
using System;

public class BreedingPlaceDefinition : MapObjectDefinition
{
    public BreedingPlaceDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Parse(hash);
    }

    public Nullable<float> BreedTimeMultiplier { get; private set; }

    private void Parse(AJSValue hash) 
    {
        BreedTimeMultiplier = this.ConvertToNullable<float>(hash["breed_time_multiplier"]);
    }
}
