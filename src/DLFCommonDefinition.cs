// Stand-in for the game's DLFCommonDefinition: the battle common settings (dlf.dlf_common). Its fields are read by the views, which are not in the build yet; it keeps the section.
public class DLFCommonDefinition : BaseDefinition
{
    public DLFCommonDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Settings = hash;
    }

    public AJSValue Settings { get; private set; }
}
