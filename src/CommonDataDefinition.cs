/*
 * Builds the game-wide tuning values from one JSON object. Dragon settings come from a nested
 * "dragons" object: perk reset cost, evolution levels and costs, spray essences and rarity feed
 * cost modifiers. Energy regen, friend invite interval and resource storage levels come from the
 * top level. Parse runs once from the constructor and fills every property, and nothing changes
 * them later, so later reads see fixed data.
 */
using System.Collections.Generic;
using DLFUtils;
using JetBrains.Annotations;

public class CommonDataDefinition : BaseDefinition
{
    private const string DRAGON_PROPERTY_NAME = "dragons";
    private const string RESET_PERKS_COST_PROPERTY_NAME = "reset_perks_cost";
    private const string BASE_ENERGY_REGEN_PROPERTY_NAME = "base_energy_regen";
    private const string EVOLUTION_LEVELS_PROPERTY_NAME = "evolution_levels";
    private const string EVOLUTION_COSTS_PROPERTY_NAME = "evolution_cost";
    private const string EVOLUTION_SPRAY_ESSENCES_PROPERTY_NAME = "evolution_spray_essences";
    private const string FRIEND_INVITE_INTERVAL_PROPERTY_NAME = "friend_invite_interval";
    private const string RESOURCE_STORAGE_LEVELS_PROPERTY_NAME = "resource_storage_levels";

    public CommonDataDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Parse(hash);
    }

    public int ResetPerksCost { get; private set; }

    public int BaseEnergyRegen { get; private set; }

    public ResourceStorageLevel[] ResourceStorageLevels { get; private set; }

    public EvolutionLevelDefinition[] EvolutionLevels { get; private set; }

    public EvolutionCost EvolutionCosts { get; private set; }

    public EvolutionSprayEssences EvolutionSprayEssences { get; private set; }

    public Dictionary<Rarity, double> RarityFeedCostModifiers { get; private set; }

    public int FriendInviteInterval { get; private set; }

    private void Parse(AJSValue hash)
    {
        // When "dragons" is absent, ResetPerksCost stays 0 and EvolutionLevels, EvolutionCosts,
        // EvolutionSprayEssences and RarityFeedCostModifiers stay null.
        if (hash.HasProperty(DRAGON_PROPERTY_NAME))
        {
            var dragonHash = hash[DRAGON_PROPERTY_NAME];

            if (dragonHash.HasProperty(RESET_PERKS_COST_PROPERTY_NAME))
            {
                ResetPerksCost = dragonHash[RESET_PERKS_COST_PROPERTY_NAME].AsInt;
            }

            if (dragonHash.HasProperty(EVOLUTION_LEVELS_PROPERTY_NAME))
            {
                var levelsHash = dragonHash[EVOLUTION_LEVELS_PROPERTY_NAME].ToList();
                // The array keeps the JSON list order, so index i holds the i-th level entry.
                EvolutionLevels = new EvolutionLevelDefinition[levelsHash.Count];
                for (int i = 0; i < levelsHash.Count; i++)
                {
                    EvolutionLevels[i] = new EvolutionLevelDefinition(levelsHash[i]);
                }

                // Evolution costs are read only inside the evolution_levels branch, so they are
                // parsed only when levels are present.
                var costHash = dragonHash[EVOLUTION_COSTS_PROPERTY_NAME];

                EvolutionCosts = new EvolutionCost(costHash);
            }

            if (dragonHash.HasProperty(EVOLUTION_SPRAY_ESSENCES_PROPERTY_NAME))
            {
                EvolutionSprayEssences = new EvolutionSprayEssences(dragonHash[EVOLUTION_SPRAY_ESSENCES_PROPERTY_NAME]);
            }

            // The code assigns through the indexer and does not call Add, so two names that
            // RarityTools maps to the same Rarity keep the later value.
            RarityFeedCostModifiers = new Dictionary<Rarity, double>();
            var coefs = dragonHash["rarity_feed_cost_modifiers"];
            foreach (var rarityName in coefs.GetPropertyNames())
            {
                RarityFeedCostModifiers[RarityTools.FromString(rarityName)] = coefs[rarityName].AsNumber;
            }
        }

        // A missing base_energy_regen defaults to 3, and a missing friend_invite_interval below
        // defaults to 0.
        BaseEnergyRegen = hash.HasProperty(BASE_ENERGY_REGEN_PROPERTY_NAME) ? hash[BASE_ENERGY_REGEN_PROPERTY_NAME].AsInt : 3;
        FriendInviteInterval = hash.HasProperty(FRIEND_INVITE_INTERVAL_PROPERTY_NAME)
            ? hash[FRIEND_INVITE_INTERVAL_PROPERTY_NAME].AsInt
            : 0;

        var resHash = hash[RESOURCE_STORAGE_LEVELS_PROPERTY_NAME].ToList();
        ResourceStorageLevels = new ResourceStorageLevel[resHash.Count];
        int j = 0;
        foreach (var rsLevel in resHash)
        {
            // Each storage level gets a null type id and this definition's generator, and j
            // follows the list order.
            ResourceStorageLevels[j] = new ResourceStorageLevel(null, rsLevel, _defGenerator);
            j++;
        }
    }
}
