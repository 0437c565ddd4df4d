/*
 * Exposes one dragon's display data as getters, plus two change events; Selected is the only
 * property that can also be set.
 */
using System;
using System.Collections.Generic;

namespace Scripts.Gui.Dialog.Wrappers
{
    public interface IDragonElementData
    {
        /// <summary>
        /// Passes the element itself, so one handler can serve many elements.
        /// </summary>
        event Action<IDragonElementData> OnSelectedChange;
        int Level { get;}
        string Name { get;}
        string Type { get;}
        string TypeId { get;}
        int Elements { get;}
        int EvolutionCounter { get;}
        string Icon { get;}
        string FullIcon { get; }
        DragonAvailability Availability { get; }

        /// <summary>
        /// Unlike OnSelectedChange, this event carries no arguments, so handlers must read
        /// Availability themselves.
        /// </summary>
        event Action OnAvailabilityChange;
        Rarity Rarity { get;}
        int Id { get; }
        string PerkType { get; }
        bool HasPerksToShow { get; }
        void OnShowPerks();
        bool Selected { get; set; }
        int Rank { get; }
        bool HasArmor { get; }
        int Weight { get; }
        List<PerkDefinition> Perks { get; }
        int LocationId { get; }
        int CurrentLocationId { get; }
        bool IsLibraryUpgradesActive { get;}
        int LibraryAttackLevel { get; }
        int LibraryHealthLevel { get; }
        int MaxHP { get; }
        int Attack { get; }
    }
}
