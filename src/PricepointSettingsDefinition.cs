// Stand-in for the game's PricepointSettingsDefinition: the price point settings (pricepoint_settings). Its fields are read by the views, which are not in the build yet; it keeps the section.
public class PricepointSettingsDefinition : BaseDefinition
{
    public PricepointSettingsDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        RoundData = hash;
    }

    public AJSValue RoundData { get; private set; }
}
