// GuildSearchOptionsDefinition: the guild search options (guilds.guild_search_options): the filters' starting values and the bounds of the member and level sliders.
using System;

public class GuildSearchOptionsDefinition : BaseDefinition
{
    /// <summary>
    /// Every key is optional: missing numbers read as 0, and a missing available_only reads as
    /// false.
    /// </summary>
    public GuildSearchOptionsDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        MinimumEntryLevelDefault = Int(hash, "minimum_entry_level_default");
        MinimumEntryLevelMin = Int(hash, "minimum_entry_level_min");
        MinimumMembersCountDefault = Int(hash, "minimum_members_count_default");
        MinimumMembersCountMin = Int(hash, "minimum_members_count_min");
        MinimumMembersCountMax = Int(hash, "minimum_members_count_max");
        MaximumMembersCountDefault = Int(hash, "maximum_members_count_default");
        MaximumMembersCountMin = Int(hash, "maximum_members_count_min");
        MaximumMembersCountMax = Int(hash, "maximum_members_count_max");
        AvailableOnly = hash.HasProperty("available_only") && hash["available_only"].AsBool;
        // "any", "open", "by_request"; none when missing.
        FindGuildType findType = FindGuildType.None;
        if (hash.HasProperty("find_type"))
            Enum.TryParse(hash["find_type"].AsString.Replace("_", string.Empty), true, out findType);
        FindType = findType;
    }

    public int MinimumEntryLevelDefault { get; private set; }
    public int MinimumEntryLevelMin { get; private set; }
    public int MinimumMembersCountDefault { get; private set; }
    public int MinimumMembersCountMin { get; private set; }
    public int MinimumMembersCountMax { get; private set; }
    public int MaximumMembersCountDefault { get; private set; }
    public int MaximumMembersCountMin { get; private set; }
    public int MaximumMembersCountMax { get; private set; }
    public bool AvailableOnly { get; private set; }
    public FindGuildType FindType { get; private set; }

    private static int Int(AJSValue hash, string key)
    {
        return hash.HasProperty(key) ? hash[key].AsInt : 0;
    }
}
