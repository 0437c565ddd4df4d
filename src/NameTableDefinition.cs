// NameTableDefinition section: the dragon name table (names), every name string in it, in file order.
using System.Collections.Generic;

public class NameTableDefinition : BaseDefinition
{
    public NameTableDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Names = new List<string>();
        Collect(hash);
    }

    public List<string> Names { get; private set; }

    private void Collect(AJSValue value)
    {
        if (value == null || value.IsNull)
            return;
        if (value.IsString)
            Names.Add(value.AsString);
        else if (value.IsObject)
            foreach (var child in value.ToList())
                Collect(child);
    }
}
