/*
 * Holds one dragon or egg as read from the server context and keeps it current. Parse fills every
 * field from the full record, using zero, null or empty for missing keys. HandleContextEvent later
 * changes the field named by the fourth part of a changed path and raises the matching event for
 * feed, evolve stage, activity and location changes. Level, armor and perks are worked out on each
 * read from the counters, the forge storage and the perks table, so they always follow the latest
 * data. After any parse, the library upgrades hold an entry for every parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameData.Definitions.LibraryUpgradesDefinition;
using LibraryUpgrades.Models;
using Parsing;

/// <summary>
/// A dragon (or its egg), mirroring the server's map.dragons.N record: {item_id, type_id, name,
/// location_id, feed_counter, evolve_stage, perks{perk: count}, activity{type, location_id}, armor_id,
/// victory_count, state, LibraryUpgrades{parameter: {Level, WisdomPoints}}}. Level follows the shared logic's rule from feed_counter.
/// </summary>
public class DragonObjectModel : AObjectModel, IMovableObject, INotifyingEntity
{
    /// <summary>
    /// Values of activity.type, matched by name ignoring case; an unknown type leaves ActivityType
    /// null.
    /// </summary>
    public enum Activity
    {
        Storage,
        Breeding,
        Obstacle,
    }

    private readonly DragonDefinition mDefinition;
    private readonly CommonDataDefinition mCommon;

    public DragonObjectModel(DragonDefinition definition, IServiceContainer container, AJSValue hash) : base(definition, container, null, hash)
    {
        mDefinition = definition;
    }

    /// <summary>
    /// With a dispatcher but no container, PerksTable falls back to Locator.Def, and library
    /// upgrades skip the model parser and get default entries only.
    /// </summary>
    public DragonObjectModel(DragonDefinition definition, CommonDataDefinition common, IContextEventDispatcher events, AJSValue hash) : base(definition, null, events, hash)
    {
        mDefinition = definition;
        mCommon = common;
    }

    public event Action<GameModelEvent> OnFeedCounterChanged;
    public event Action<GameModelEvent> OnEvolutionCounterChanged;
    public event Action<GameModelEvent> OnActivityChanged;

    public DragonDefinition Definition { get { return mDefinition; } }
    /// <summary>
    /// A name given by the server wins; without one, the definition's name is shown.
    /// </summary>
    public override string Name { get { return DragonName ?? mDefinition.Name; } }
    public string DragonName { get; private set; }
    public int LocationId { get; private set; }
    public int FeedCounter { get; private set; }
    public int EvolutionCounter { get; private set; }
    /// <summary>
    /// Null when there is no activity or its type is not an Activity name.
    /// </summary>
    public Activity? ActivityType { get; private set; }
    public int ActivityLocationId { get; private set; }
    public int? ArmorId { get; private set; }
    public int VictoryCount { get; private set; }
    public Dictionary<string, int> PerkCounts { get; private set; } = new Dictionary<string, int>();
    /// <summary>Every parameter has an entry: one the server has not stored yet is level 0 with no points.</summary>
    public Dictionary<LibraryUpgradeParameter, LibraryUpgrade> LibraryUpgrades { get; set; }

    public int Level { get { return CalculateLevel(FeedCounter); } }
    public int ElementCount { get { return mDefinition.ElementCount; } }
    public bool HasArmor { get { return ArmorId.HasValue; } }
    /// <summary>
    /// Any state below DRAGON_HATCHED counts as an egg.
    /// </summary>
    public bool IsEgg { get { return StateId < (int)BaseObjectStates.DRAGON_HATCHED; } }
    /// <summary>Dragons shown as rewards are models made on the client, with negative ids.</summary>
    public bool IsRewardDragon { get { return ItemId < 0; } }
    /// <summary>The dragon's item id, as the library's shared logic names it.</summary>
    public int DragonId { get { return ItemId; } }
    /// <summary>
    /// Selecting a dragon selects the building it lives in.
    /// </summary>
    public int? ItemToSelectId { get { return LocationId; } }

    /// <summary>The definition of the armor worn (forge.items.&lt;ArmorId&gt;); null without one.</summary>
    public ArmorDefinition ArmorDefinition
    {
        get
        {
            if (!HasArmor)
                return null;
            // Looks up forge.items.<ArmorId> in the shared storage and reads its type_id; a
            // missing item or type gives null instead of throwing.
            object item = global::haxe.root.globals.context.storage.getProperty("forge.items." + ArmorId.Value, false);
            object typeId = item == null ? null : global::haxe.root.Reflect.field(item, "type_id");
            return typeId == null ? null : Locator.Def.Armors.GetArmor(global::haxe.lang.Runtime.toString(typeId));
        }
    }

    /// <summary>The attack of the armor worn, from its definition; 0 without one.</summary>
    public double ArmorAttack
    {
        get
        {
            ArmorDefinition armor = ArmorDefinition;
            return armor == null ? 0 : armor.Attack;
        }
    }

    /// <summary>The damage this dragon does with the skill, by the battle rule for its type and level (before the target's element).</summary>
    public float ResultSkillDamage(int skillId)
    {
        // Uses Level, so the damage follows the feed counter; the skill id is passed as text.
        return (float)global::mimevel.modules.DLFBattles.SkillDamage(skillId.ToString(), TypeId, Level);
    }

    public float ResultSkillDamage(DLFSkillDefiition skill)
    {
        return ResultSkillDamage(skill.SkillId);
    }

    /// <summary>The perk definitions of the perks the dragon holds (once each).</summary>
    public List<PerkDefinition> Perks
    {
        get
        {
            PerksTableDefinition table = PerksTable;
            if (table == null)
                return new List<PerkDefinition>();
            // Perks missing from the table are skipped, so this list can be shorter than
            // PerkCounts; counts are left out, so use GetPerkCount for them.
            return PerkCounts.Keys.Where(table.PerkDefinitions.ContainsKey).Select(k => table.PerkDefinitions[k]).ToList();
        }
    }

    private PerksTableDefinition PerksTable
    {
        get
        {
            // The container's data center wins, then the global definitions; with neither, the
            // result is null and Perks returns an empty list.
            if (Container != null && Container.IsRegistred<IDataCenter>())
                return Container.Use<IDataCenter>().Definitions.PerksTableDefinition;
            return Locator.Def != null ? Locator.Def.PerksTableDefinition : null;
        }
    }

    /// <summary>
    /// Prefix of the context paths this model handles, as in map.dragons.N.feed_counter.
    /// </summary>
    protected override string ContextPath { get { return "map.dragons."; } }

    /// <summary>feeds / feeds_per_level rounded to hundredths, truncated, plus one.</summary>
    public static int CalculateLevel(int feeds)
    {
        double perLevel = global::mimevel.modules.Dragons.feedsPerLevel();
        // E.g. 5 feeds at 3 per level: 166.67 plus 0.5 floors to 167, 1.67 truncates to 1, so
        // level 2. Rounding to hundredths lets a quotient just under a whole number, such as
        // 2.9999999, count as 3.
        return (int)(Math.Floor(feeds / perLevel * 100 + 0.5) / 100.0) + 1;
    }

    public int GetPerkCount(string perk)
    {
        int count;
        // A perk the dragon lacks counts as 0.
        return PerkCounts.TryGetValue(perk, out count) ? count : 0;
    }

    public bool CanTransferTo(string archipelagoId)
    {
        // Only an idle dragon or one in storage may move; breeding or obstacle work blocks it.
        return !ActivityType.HasValue || ActivityType == Activity.Storage;
    }

    public override void Parse(AJSValue hash)
    {
        base.Parse(hash);
        // Each field falls back when its key is missing: no name means the definition's name is
        // used, no armor_id means no armor, and numbers default to 0.
        DragonName = Has(hash, "name") ? hash["name"].AsString : null;
        LocationId = Has(hash, "location_id") ? hash["location_id"].AsInt : 0;
        FeedCounter = Has(hash, "feed_counter") ? hash["feed_counter"].AsInt : 0;
        EvolutionCounter = Has(hash, "evolve_stage") ? hash["evolve_stage"].AsInt : 0;
        ArmorId = Has(hash, "armor_id") ? hash["armor_id"].AsInt : (int?)null;
        VictoryCount = Has(hash, "victory_count") ? hash["victory_count"].AsInt : 0;
        ParsePerks(Has(hash, "perks") ? hash["perks"] : null);
        ParseActivity(Has(hash, "activity") ? hash["activity"] : null);
        // Parse hands over the whole upgrades object with an empty path.
        ParseLibraryUpgrades(Has(hash, "LibraryUpgrades") ? hash["LibraryUpgrades"] : null, new List<string>());
    }

    private void ParseLibraryUpgrades(AJSValue upgrades, List<string> path)
    {
        // Created only when absent, so later parses work on the same dictionary.
        if (LibraryUpgrades == null)
            LibraryUpgrades = new Dictionary<LibraryUpgradeParameter, LibraryUpgrade>();
        if (upgrades != null && Container != null && Container.IsRegistred<IModelParser>())
            Container.Use<IModelParser>().ParseProperty(this, p => p.LibraryUpgrades, upgrades, path);
        // Fills every parameter the parser did not set with a new entry carrying only the
        // parameter, so a lookup by any parameter never misses.
        foreach (LibraryUpgradeParameter parameter in Enum.GetValues(typeof(LibraryUpgradeParameter)))
            if (!LibraryUpgrades.ContainsKey(parameter))
                LibraryUpgrades[parameter] = new LibraryUpgrade { Parameter = parameter };
    }

    private void ParsePerks(AJSValue perks)
    {
        // A new dictionary replaces the old one, so a dictionary handed out earlier keeps the old
        // counts.
        PerkCounts = new Dictionary<string, int>();
        if (perks != null && !perks.IsNull)
            foreach (string perk in perks.GetPropertyNames())
                PerkCounts[perk] = perks[perk].AsInt;
    }

    private void ParseActivity(AJSValue activity)
    {
        // Reset first, so a missing or null activity clears the previous one.
        ActivityType = null;
        ActivityLocationId = 0;
        if (activity == null || activity.IsNull)
            return;
        Activity type;
        if (activity.HasProperty("type") && Enum.TryParse(activity["type"].AsString, true, out type))
            ActivityType = type;
        ActivityLocationId = Has(activity, "location_id") ? activity["location_id"].AsInt : 0;
    }

    /// <summary>Re-reads the changed field of map.dragons.N and tells the views.</summary>
    public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
    {
        base.HandleContextEvent(splitPropertyName, propertyValue);
        // A C# null value is ignored, while a value whose IsNull is true is read below as 0, null
        // or a removal.
        if (splitPropertyName.Length < 4 || propertyValue == null)
            return;
        // True when the field itself changed rather than a part of it such as perks.<perk>.
        bool whole = splitPropertyName.Length == 4;
        switch (splitPropertyName[3])
        {
            case "feed_counter":
                FeedCounter = propertyValue.IsNull ? 0 : propertyValue.AsInt;
                Raise(OnFeedCounterChanged);
                break;
            case "evolve_stage":
                EvolutionCounter = propertyValue.IsNull ? 0 : propertyValue.AsInt;
                Raise(OnEvolutionCounterChanged);
                break;
            case "activity":
                // A change to one part of activity is skipped; only a whole replacement is parsed.
                if (!whole)
                    break;
                ParseActivity(propertyValue);
                Raise(OnActivityChanged);
                break;
            case "location_id":
                LocationId = propertyValue.IsNull ? 0 : propertyValue.AsInt;
                // A location change also raises OnActivityChanged, since there is no separate
                // event for it.
                Raise(OnActivityChanged);
                break;
            case "perks":
                // A single perk path sets that perk's count, or removes it on a null value; e.g.
                // perks.fire set to 2 gives fire a count of 2.
                if (whole)
                    ParsePerks(propertyValue);
                else if (propertyValue.IsNull)
                    PerkCounts.Remove(splitPropertyName[4]);
                else
                    PerkCounts[splitPropertyName[4]] = propertyValue.AsInt;
                break;
            // name, armor_id, victory_count and LibraryUpgrades change without raising any event.
            case "name":
                DragonName = propertyValue.IsNull ? null : propertyValue.AsString;
                break;
            case "armor_id":
                ArmorId = propertyValue.IsNull ? (int?)null : propertyValue.AsInt;
                break;
            case "victory_count":
                VictoryCount = propertyValue.IsNull ? 0 : propertyValue.AsInt;
                break;
            case "LibraryUpgrades":
                // The parts after the field name become the path, e.g. LibraryUpgrades.X.Level
                // gives [X, Level].
                ParseLibraryUpgrades(propertyValue, splitPropertyName.Skip(4).ToList());
                break;
        }
    }

    private void Raise(Action<GameModelEvent> handler)
    {
        // Each call wraps this model in a new GameModelEvent, and none is built when there are no
        // subscribers.
        if (handler != null)
            handler(new GameModelEvent(this));
    }
}
