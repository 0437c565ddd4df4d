// RestrictionsDefinition: an item's restrictions (levels, build cap, buildings it needs).
using System.Collections.Generic;

public class RestrictionsDefinition : BaseDefinition, IRestrictionsDefinition
{
    public RestrictionsDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        // The limits are kept as int? values through ConvertToNullable rather than plain ints, so
        // each one may hold no value.
        MinShowLevel = ConvertToNullable<int>(hash["min_show_level"]);
        MinAvailableLevel = ConvertToNullable<int>(hash["min_available_level"]);
        MaxBuilds = ConvertToNullable<int>(hash["max_builds"]);
        var needBuildings = new List<string>();
        // Without need_buildings the list stays empty rather than null, so callers can enumerate
        // NeedBuildings without a check.
        if (hash.HasProperty("need_buildings"))
            foreach (var building in hash["need_buildings"].ToList())
                needBuildings.Add(building.AsString);
        NeedBuildings = needBuildings;
        // The description is null when the hash does not have the property.
        NeedsBuildingDescription = hash.HasProperty("need_buildings_description") ? hash["need_buildings_description"].AsString : null;
    }

    public int? MinShowLevel { get; private set; }
    public int? MinAvailableLevel { get; private set; }
    public int? MaxBuilds { get; private set; }
    public IEnumerable<string> NeedBuildings { get; private set; }
    public string NeedsBuildingDescription { get; private set; }
}
