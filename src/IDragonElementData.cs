/*
 * Describes a dragon entry as read-only properties (level, names, icons, rarity, availability,
 * perks, rank, weight) plus a settable Selected flag. Two events let listeners react to selection
 * and availability changes; the selection event passes the changed entry.
 */
using System;
using System.Collections.Generic;

public interface IDragonElementData
{
    event Action<IDragonElementData> OnSelectedChange;
    event Action OnAvailabilityChange;

    int Level { get; }
    string Name { get; }
    string Type { get; }
    string TypeId { get; }
    int Elements { get; }
    int EvolutionCounter { get; }
    string Icon { get; }
    string FullIcon { get; }
    DragonAvailability Availability { get; }
    DragonRarity Rarity { get; }
    int Id { get; }
    string PerkType { get; }
    bool HasPerksToShow { get; }
    void OnShowPerks();

    bool Selected { get; set; }

    int Rank { get; }
    bool HasArmor { get; }

    int Weight { get; }

    List<PerkDefinition> Perks { get; }
}
