// GuildEmblemTexturesDefinition: the guild emblem textures (guilds.guild_emblem_textures): the texture names of each emblem layer and the colours to pick from.
using System.Collections.Generic;

public class GuildEmblemTexturesDefinition : BaseDefinition
{
    public GuildEmblemTexturesDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Backgrounds = Strings(hash, "backgrounds");
        Shields = Strings(hash, "shields");
        Symbols = Strings(hash, "symbols");
        Colors = Strings(hash, "colors");
    }

    public List<string> Backgrounds { get; private set; }
    public List<string> Shields { get; private set; }
    public List<string> Symbols { get; private set; }

    /// <summary>The colours as hex strings ("69bb73").</summary>
    public List<string> Colors { get; private set; }

    private static List<string> Strings(AJSValue hash, string key)
    {
        var result = new List<string>();
        if (hash.HasProperty(key))
            foreach (var value in hash[key].ToList())
                result.Add(value.AsString);
        return result;
    }
}
