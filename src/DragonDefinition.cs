/*
 * Describes a dragon type on top of the shared object fields. It adds evolution times, element bit
 * flags and their count, rates, icons, rarity, breeding and battle flags, essences and default
 * skills. Parse runs from the constructor. The stored service container is used later to decide
 * whether this dragon shows as a random egg.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Models;
using Assets.Scripts.Gui.Dialog;
using UnityEngine;

public class DragonDefinition : ObjectDefinition, IRarity
{
    private readonly Dictionary<string, int> _esscences = new Dictionary<string, int>();
    /// <summary>
    /// Kept only so InfoType can ask the data center at read time.
    /// </summary>
    private IServiceContainer _container;

    public DragonDefinition(string typeId, AJSValue hash, IDefGenerator generator, IServiceContainer container)
        : base(typeId, hash, generator)
    {
        _container = container;
        Parse(hash);
    }

    public int ElementTypes { get; private set; }
    public string DragonDefinitonName { get; set; }
    public string DragonPrefabName { get; set; }
    public List<int> DefaultRate { get; private set; }
    public string IconEggId { get; private set; }
    public string IconNameId { get; private set; }
    public Rarity Rarity { get; private set; }
    public bool Breedable { get; private set; }
    public bool CanFight { get; private set; }
    public bool HasArmorModel { get; private set; }

	public int ElementCount { get; private set;}

    /// <summary>
    /// Asks the data center on every read whether this definition is a random egg; if not, the
    /// dragon shows as a normal dragon.
    /// </summary>
    public override InfoType InfoType
    {
        get
        {
            if (_container.Use<IDataCenter>().Definitions.IsRandomEgg(this))
                return InfoType.RandomEgg;

            return InfoType.Dragon;
        }
    }

    public List<int> EvolutionTime { get; private set; }
    public List<int> DefaultSkills { get; private set; }

    public Dictionary<string, int> Essences
    {
        get { return _esscences; }
    }

    public override string RewardIconKey
    {
        get { return IconNameId; }
    }

    /// <summary>
    /// Optional keys that are missing leave their property at its default. "rarity" is read
    /// directly.
    /// </summary>
    private void Parse(AJSValue hash)
    {
        if (hash.HasProperty("evolution_time"))
        {
            EvolutionTime = new List<int>();
            var values = hash["evolution_time"].ToList();
            // Null entries are skipped, so later times move down one index.
            foreach (var v in values)
                if (v != null)
                    EvolutionTime.Add(v.AsInt);
        }
        if (hash.HasProperty("element_types"))
        {
            ElementTypes = hash["element_types"].AsInt;
            // ElementCount is computed only here, so it stays 0 when element_types is missing.
            GetElementCount();
        }
        if (hash.HasProperty("rate"))
        {
            DefaultRate = ConvertToIntList(hash["rate"].ToList());
        }
        if (hash.HasProperty("icon_egg"))
        {
            IconEggId = hash["icon_egg"].AsString;
        }
        if (hash.HasProperty("icon_name"))
        {
            IconNameId = hash["icon_name"].AsString;
        }

        Rarity = RarityTools.FromString(hash["rarity"].AsString);

        if (hash.HasProperty("selection"))
        {
            // A dragon is breedable when its "selection" object has at least one property.
            Breedable = hash["selection"].GetPropertyNames().Any();
        }
        if (hash.HasProperty("essences"))
        {
            var esscences = hash["essences"];
            foreach (var name in esscences.GetPropertyNames())
            {
                _esscences.Add(name, esscences[name].AsInt);
            }
        }
        if (hash.HasProperty("default_skill_id"))
        {
            DefaultSkills = ConvertToIntList(hash["default_skill_id"].ToList());
        }

        CanFight = false;
        if (hash.HasProperty("can_fight"))
        {
            CanFight = hash["can_fight"].AsBool;
        }
        if (hash.HasProperty("can_wear_armor"))
        {
            HasArmorModel = hash["can_wear_armor"].AsBool;
        }
        if (hash.HasProperty("battle_model_prefab"))
        {
            DragonPrefabName = hash["battle_model_prefab"].AsString;
        }
    }
    /// <summary>
    /// Unique and Rare each get their own sprite name, and every other rarity gets the small one.
    /// The pattern sprite below follows the same rule.
    /// </summary>
    public string RareBackgroundSpriteName
    {
        get { return Rarity == Rarity.Unique ? "bg_item_unique" : Rarity == Rarity.Rare ? "bg_item_rare" : "bg_item_small"; }
    }
    public string RarePatternSpriteName
    {
        get { return Rarity == Rarity.Unique ? "bg_item_pattern_unique" : Rarity == Rarity.Rare ? "bg_item_pattern_rare" : "bg_item_pattern"; }
    }

    /// <summary>
    /// Counts the set bits of ElementTypes. For example, 5 (binary 101) gives 2.
    /// </summary>
    private void GetElementCount()
    {
        int element = ElementTypes;

        int count = 0;
        while (element > 0)
        {
            count += element & 1;
            element >>= 1;
        }
        ElementCount = count;        
    }

    /// <summary>
    /// A zero mask matches every dragon. Any other mask matches when at least one of its bits is
    /// set in ElementTypes: with ElementTypes 5, mask 4 matches and mask 2 does not.
    /// </summary>
    public bool BelongsToElementTypes(int filterMask)
    {
        if (filterMask == 0)
            return true;
        if ((ElementTypes & filterMask) != 0)
            return true;
        return false;
    }    
}
