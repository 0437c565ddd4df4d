// GuildDefinition section: the guilds section (guilds). Nothing on the C# side reads its fields; the shared logic reads the same data from its own copy.
using System.Collections.Generic;

public class GuildDefinition : BaseDefinition
{
    public GuildDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
    }
}
