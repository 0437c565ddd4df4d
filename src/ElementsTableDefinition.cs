// Stand-in for the game's ElementsTableDefinition: the elements table (elements_table). Its fields are read by the views, which are not in the build yet; it keeps the section.
public class ElementsTableDefinition : BaseDefinition
{
    public ElementsTableDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Elements = hash;
    }

    public AJSValue Elements { get; private set; }
}
