// GuildMessagesDefinition section: the guild message options (guilds.guild_messages). Nothing on the C# side reads its fields; the shared logic reads the same data from its own copy.
using System.Collections.Generic;

public class GuildMessagesDefinition : BaseDefinition
{
    public GuildMessagesDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
    }
}
