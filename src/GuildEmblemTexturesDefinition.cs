// Stand-in for the game's GuildEmblemTexturesDefinition: the guild emblem textures (guilds.guild_emblem_textures). Its fields are read by the views, which are not in the build yet; it keeps the section.
public class GuildEmblemTexturesDefinition : BaseDefinition
{
    public GuildEmblemTexturesDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Textures = hash;
    }

    public AJSValue Textures { get; private set; }
}
