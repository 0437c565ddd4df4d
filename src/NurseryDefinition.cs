/*
 * Map object definition with an optional integer egg capacity, converted from the egg_capacity
 * hash entry after base construction.
 */
using System;

public class NurseryDefinition : MapObjectDefinition
{
    public NurseryDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Parse(hash);
    }

    public Nullable<int> EggCapacity { get; private set; }

    private void Parse(AJSValue hash) 
    {
        EggCapacity = this.ConvertToNullable<int>(hash["egg_capacity"]);
    }
}
