/*
 * Loads perks from a JSON object keyed by perk id into PerkDefinition records with icon, info,
 * description, value, type list and short description format. The table is filled in the
 * constructor and read later through PerkDefinitions, for example when evolution costs look up the
 * "evolution_cost" perk.
 */
using System.Collections.Generic;

public class PerkDefinition
{
    private string mDescription;
    private string mInfo;
    private string mShortDescription;

    public PerkDefinition(string id, string iconId, string info, string description, float value, string[] types, string shortDescription = "")
    {
        Id = id;
        IconId = iconId;
        mInfo = info;
        mDescription = description;
        // The cast truncates toward zero, so 12.7 is stored as 12.
        Value = (int)value;
        Types = types;
        mShortDescription = shortDescription;
    }

    public string Id { get; private set; }
    public string IconId { get; private set; }
    public int Value { get; private set; }

    public string Description
    {
        get { return mDescription; }
    }

    public string ShortDescription
    {
        get { return mShortDescription; }
    }

    public string Info
    {
        get { return mInfo; }
    }

    public string[] Types { get; private set; }
}

public class PerksTableDefinition : BaseDefinition
{
    public PerksTableDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        PerkDefinitions = new Dictionary<string, PerkDefinition>();
        var perks = hash.GetPropertyNames();

        foreach (var perk in perks)
        {
            var perkDefTypes = new List<string>();
            var perkDef = hash[perk];
            // A perk without "types" gets an empty array.
            if (perkDef.HasProperty("types"))
                foreach (var type in perkDef["types"].ToList())
                    perkDefTypes.Add(type.AsString);

            // Without its own format, the short description is the plain "{0}" placeholder.
            var shortDescriptionFormat = "{0}";
            if (perkDef.HasProperty("short_left_panel_description"))
                shortDescriptionFormat = perkDef["short_left_panel_description"].AsString;

            // icon_id, info, description and value are read without presence checks.
            PerkDefinitions.Add(perk,
                new PerkDefinition(perk, perkDef["icon_id"].AsString, perkDef["info"].AsString,
                    perkDef["description"].AsString, (float)perkDef["value"].AsNumber, perkDefTypes.ToArray(), shortDescriptionFormat));
        }
    }

    public Dictionary<string, PerkDefinition> PerkDefinitions { get; private set; }
}
