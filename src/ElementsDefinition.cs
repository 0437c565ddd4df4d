// Element definition: one element of the elements table, its locale name key and its bit in an element mask.
public class ElementsDefinition
{
    public ElementsDefinition(string name, int bitMask)
    {
        Name = name;
        BitMask = bitMask;
    }

    public string Name { get; private set; }
    public int BitMask { get; private set; }
}
