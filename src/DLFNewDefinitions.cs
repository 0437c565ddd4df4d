/*
 * Loads several dragon tables from JSON objects: buff entries keyed by numeric id, HP modifier
 * rows chosen by level range, rank entries keyed by number, and element interaction coefficients.
 * Buffs and HP rows are read per entry through JsonUtils.Deserialize, and interaction entries are
 * read field by field. Each buff entry names a dragon type id and borrows that dragon's rarity,
 * texts and icon for display.
 */
using System;
using System.Collections.Generic;
using Common.Models;
using Utils;

public class DLFDragonBuffDefinition : BaseDefinition, IRarity, IObjectDefinitionDescription
{
    public DLFDragonBuffDefinition()
    {}

    public string name { get; set; }
    public string description { get; set; }
    public string dragon_type_id { get; set; }
    public Dictionary<string, int> properties { get; set; }
    public List<int> skills { get; set; }
    public string ItemName { get; set; }

    /// <summary>
    /// Looks the dragon up through Locator.Def on every access. An empty dragon_type_id gives null.
    /// </summary>
    public DragonDefinition GetDragonDefinition
    {
        get { return dragon_type_id.Length > 0 ? Locator.Def.GetDefinition<DragonDefinition>(dragon_type_id) : null; }
    }

    public static string PROPERTY_FEED_COUNT = "feed_counter";
    public static string PROPERTY_EVOLUTION_RANK = "evolution_counter";
    public static string PROPERTY_BATTLE_RANK = "victory_count";

    /// <summary>
    /// A missing key reads as 0, so callers cannot tell an absent counter from a zero one.
    /// </summary>
    public int GetProperty(string key)
    {
        return properties.ContainsKey(key) ? properties[key] : 0;
    }

    /// <summary>
    /// This and the display members below all forward to the linked dragon definition.
    /// </summary>
    public Rarity Rarity
    {
        get { return GetDragonDefinition.Rarity; }
    }

    public string Name
    {
        get { return GetDragonDefinition.Name; }
    }

    public string Description
    {
        get { return GetDragonDefinition.Description; }
    }

    public string IconId
    {
        get { return GetDragonDefinition.IconId; }
    }

	public InfoType InfoType
	{
		get { return GetDragonDefinition.InfoType; }
	}

    public IDefinition InfoDefinition
    {
        get { return GetDragonDefinition.InfoDefinition;  }
    }
}

public class DLFDragonBuffsDefinition : BaseDefinition
{
    public DLFDragonBuffsDefinition(string typeId, AJSValue hash, IDefGenerator generator)
        : base(typeId, hash, generator)
    {
        Parse(hash); 
    }

    public Dictionary<int, DLFDragonBuffDefinition> DragonBuffs { get; private set; }

    private void Parse(AJSValue hash)
    {
        DragonBuffs = new Dictionary<int, DLFDragonBuffDefinition>();

        AJSValue data = hash;
        List<string> buffIds = data.GetPropertyNames();
        foreach (string buffId in buffIds)
        {
            DLFDragonBuffDefinition buffDef = JsonUtils.Deserialize<DLFDragonBuffDefinition>(data[buffId]);
            // Convert.ToInt32 turns the JSON key into the dictionary key. A non-numeric key
            // throws, and so does a key that repeats an earlier number, such as "1" and "01",
            // because Add rejects it.
            DragonBuffs.Add(Convert.ToInt32(buffId), buffDef);
        }
    }

    /// <summary>
    /// Walks every entry and keeps the one stored under buffId whose dragon_type_id equals
    /// dragonDefName. Keys are unique, so at most one entry matches, and the result is null when
    /// the id is missing or belongs to another dragon.
    /// </summary>
    public DLFDragonBuffDefinition GetBuffDefinitionByDragonDefName(int buffId, string dragonDefName)
    {
        var def = (DLFDragonBuffDefinition)null;
        foreach (var dragonBuff in DragonBuffs)
        {
            if (dragonBuff.Value.dragon_type_id == dragonDefName
                && dragonBuff.Key == buffId)
            {
                def = dragonBuff.Value;
            }
        }

        return def;
    }

    public DLFDragonBuffDefinition GetDefinitionById(int id)
    {
        return DragonBuffs.ContainsKey(id) ? DragonBuffs[id] : null;
    }
}

public class DLFDragonHPModifiersTableDefinitions : BaseDefinition
{
    public DLFDragonHPModifiersTableDefinitions(string typeId, AJSValue hash, IDefGenerator generator)
        : base(typeId, hash, generator)
    {
        Parse(hash);
    }

    public List<DLFDragonHPDefinition> DragonHPDefs { get; private set; }

    private void Parse(AJSValue hash)
    {
        DragonHPDefs = new List<DLFDragonHPDefinition>();

        AJSValue data = hash;
        // Entry keys are only used to reach the values; the list keeps the rows in property order.
        List<string> buffIds = data.GetPropertyNames();
        foreach (string buffId in buffIds)
        {
            DLFDragonHPDefinition def = JsonUtils.Deserialize<DLFDragonHPDefinition>(data[buffId]);
            DragonHPDefs.Add(def);
        }
    }
    
    /// <summary>
    /// Returns the first row whose inclusive range holds level, or null when none does. For
    /// example, with rows 1–10 and 11–20, level 11 picks the second row.
    /// </summary>
    public DLFDragonHPDefinition GetDefByDragonLevel(int level)
    {
        return DragonHPDefs.Find(c => level >= c.min_level && level <= c.max_level);
    }
}

public class DLFDragonRanksTableDefinitions : BaseDefinition
{
    public DLFDragonRanksTableDefinitions(string typeId, AJSValue hash, IDefGenerator generator)
        : base(typeId, hash, generator)
    {
        Parse(hash);
    }

    public Dictionary<int, DLFDragonRanksDefinition> DragonRangs { get; private set; }

    private void Parse(AJSValue hash)
    {
        DragonRangs = new Dictionary<int, DLFDragonRanksDefinition>();

        AJSValue data = hash;
        List<string> rangIds = data.GetPropertyNames();
        foreach (string rankId in rangIds)
        {
            DLFDragonRanksDefinition buffDef = JsonUtils.Deserialize<DLFDragonRanksDefinition>(data[rankId]);
            // int.Parse throws on a non-numeric key, and Add throws when a number repeats.
            DragonRangs.Add(int.Parse(rankId), buffDef);
        }
    }
}

public class DLFElementsInteractionTableDefinitions : BaseDefinition
{
    public Dictionary<int, DLFElementsInteractionDefinition> Interactions { get; private set; }

    public DLFElementsInteractionTableDefinitions(string typeId, AJSValue hash, IDefGenerator generator)
        : base(typeId, hash, generator)
    {
        Parse(hash);
    }

    private void Parse(AJSValue hash)
    {
        Interactions = new Dictionary<int, DLFElementsInteractionDefinition>();
        AJSValue data = hash;
        List<string> elements = data.GetPropertyNames();

        foreach (string elem in elements)
        {
            // Each entry holds its own element_id and an "elements" object that maps other element
            // ids to coefficients. Interactions is keyed by the outer JSON key, not by element_id.
            AJSValue elementsVal = data[elem]["elements"];

            List<string> elementsList = elementsVal.GetPropertyNames();

            DLFElementsInteractionDefinition def = new DLFElementsInteractionDefinition();

            int elemId = data[elem]["element_id"].AsInt;
            def.ElementId = elemId;
            def.ElementCoefs = new Dictionary<int, float>();

            foreach (string elemChild in elementsList)
            {
                // The JSON number is narrowed from double to float before it is stored.
                float coef = (float) elementsVal[elemChild].AsNumber;
                def.ElementCoefs.Add(int.Parse(elemChild), coef);
            }

            Interactions.Add(int.Parse(elem), def);
        }
    }
}
