// Stand-in for the game's GuildSearchOptionsDefinition: the guild search options (guilds.guild_search_options). Its fields are read by the views, which are not in the build yet; it keeps the section.
public class GuildSearchOptionsDefinition : BaseDefinition
{
    public GuildSearchOptionsDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Options = hash;
    }

    public AJSValue Options { get; private set; }
}
