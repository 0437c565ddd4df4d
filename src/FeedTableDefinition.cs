// FeedTableDefinition section: the feed table (feed_table). Nothing on the C# side reads its fields; the shared logic reads the same data from its own copy.
using System.Collections.Generic;

public class FeedTableDefinition : BaseDefinition
{
    public FeedTableDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
    }
}
