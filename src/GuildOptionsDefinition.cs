// Stand-in for the game's GuildOptionsDefinition: the guild options (guilds.guild_options). Its fields are read by the views, which are not in the build yet; it keeps the section.
public class GuildOptionsDefinition : BaseDefinition
{
    public GuildOptionsDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Options = hash;
    }

    public AJSValue Options { get; private set; }
}
