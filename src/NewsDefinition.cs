// NewsDefinition section: the news block (news_block), one entry per news
// item by id, each stamped with its time (timestamp, server seconds).
using System;

public class NewsDefinition : BaseDefinition
{
    public NewsDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        if (hash == null || !hash.IsObject)
            return;
        foreach (string id in hash.GetPropertyNames())
        {
            AJSValue item = hash[id];
            if (!item.IsObject)
                continue;
            HasNews = true;
            if (item.HasProperty("timestamp"))
                LatestTimeStamp = Math.Max(LatestTimeStamp, (long)item["timestamp"].AsNumber);
        }
    }

    public bool HasNews { get; private set; }

    /// <summary>The time of the newest item; 0 when none carries one.</summary>
    public long LatestTimeStamp { get; private set; }
}
