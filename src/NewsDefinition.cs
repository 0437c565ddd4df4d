// Stand-in for the game's NewsDefinition section: the news block (news_block). Nothing on the C# side reads its fields; the shared logic reads the same data from its own copy.
using System.Collections.Generic;

public class NewsDefinition : BaseDefinition
{
    public NewsDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
    }
}
