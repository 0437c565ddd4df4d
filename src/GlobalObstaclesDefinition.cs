// GlobalObstaclesDefinition section: the global obstacle lanes (global_obstacles). Nothing on the C# side reads its fields; the shared logic reads the same data from its own copy.
using System.Collections.Generic;

public class GlobalObstaclesDefinition : BaseDefinition
{
    public GlobalObstaclesDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
    }
}
