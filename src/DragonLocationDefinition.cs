/*
 * Map object definition holding an optional integer dragon capacity; the habitat and storage
 * definitions inherit it.
 */
using System;

public class DragonLocationDefinition : MapObjectDefinition
{
    public DragonLocationDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Parse(hash);
    }

    public Nullable<int> DragonCapacity { get; private set; }

    private void Parse(AJSValue hash) 
    {
        DragonCapacity = this.ConvertToNullable<int>(hash["dragon_capacity"]);
    }
}
