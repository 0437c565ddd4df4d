// Stand-in for the game's ElementsTableDefinition: the elements table (elements_table), {element name key: its bit in an element mask}.
using System.Collections.Generic;
using System.Linq;

public class ElementsTableDefinition : BaseDefinition
{
    public ElementsTableDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Elements = hash.GetPropertyNames().Select(name => new ElementsDefinition(name, hash[name].AsInt)).ToList();
    }

    public List<ElementsDefinition> Elements { get; private set; }
}
