// UnityAdDefinition: one Unity Ads asset (unity_ads.<asset>). Its fields are read by the views, which are not in the build yet; it keeps the section.
public class UnityAdDefinition : BaseDefinition
{
    public UnityAdDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Settings = hash;
    }

    public AJSValue Settings { get; private set; }
}
