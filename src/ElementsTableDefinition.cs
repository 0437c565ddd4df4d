// ElementsTableDefinition: the elements table (elements_table), each element's locale name key with its bit in an element mask, in mask order.
using System.Collections.Generic;

public class ElementsTableDefinition : BaseDefinition
{
    public ElementsTableDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Elements = new List<ElementsDefinition>();
        foreach (string name in hash.GetPropertyNames())
            Elements.Add(new ElementsDefinition(name, hash[name].AsInt));
        Elements.Sort((a, b) => a.BitMask.CompareTo(b.BitMask));
    }

    public List<ElementsDefinition> Elements { get; private set; }
}
