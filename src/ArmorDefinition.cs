// ArmorDefinition: one entry of ArmorTableDefinition, by its id.
public class ArmorDefinition : ObjectDefinition
{
    public ArmorDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Rarity = hash.HasProperty("rarity") ? RarityTools.FromString(hash["rarity"].AsString) : Rarity.Undefined;
        Elements = hash.HasProperty("elements") ? hash["elements"].AsInt : 0;
        Attack = hash.HasProperty("attack") ? hash["attack"].AsNumber : 0;
        Defense = hash.HasProperty("defense") ? hash["defense"].AsNumber : 0;
        SetUrl = hash.HasProperty("set_url") ? hash["set_url"].AsString : null;
    }

    public Rarity Rarity { get; private set; }

    /// <summary>The element mask the armor carries.</summary>
    public int Elements { get; private set; }

    public double Attack { get; private set; }
    public double Defense { get; private set; }

    /// <summary>The resource path of the armor set worn on the dragon.</summary>
    public string SetUrl { get; private set; }
}
