// DragonGroupDefinition: one dragon group (dragon_tokens.dragon_group.<id>): the dragons in it.
using System.Collections.Generic;

public class DragonGroupDefinition
{
    public DragonGroupDefinition(AJSValue hash)
    {
        dragonsID = new List<string>();
        foreach (var v in (hash.HasProperty("dragons") ? hash["dragons"] : hash).ToList())
            if (v.IsString)
                dragonsID.Add(v.AsString);
    }

    public List<string> dragonsID { get; private set; }
}
