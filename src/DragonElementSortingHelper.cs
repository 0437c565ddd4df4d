/*
 * Orders IDragonElementData items with static comparison methods, each backed by its own fixed
 * list of sort keys. Each key is a PropertySortInfo that pairs a value selector with a direction.
 * CompareInernal walks a list in order and returns the first non-zero key comparison, so later
 * keys only break ties. CompareProperty picks a comparer from the runtime type of the first item's
 * key value and flips the sign for descending keys. The private helpers turn an item's element
 * mask or perks into plain integers that can serve as keys.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Scripts.Gui.Dialog.Wrappers;

public class DragonElementSortingHelper
{
    public static int MIN_BREED_LEVEL = 4;
    public static int MIN_SPRAY_LEVEL = 10;
    public static int MIN_TRAINING_LEVEL = 10;
    public static int MIN_EVOLUTION_LEVEL = 10;
    public static int MIN_BATTLE_LEVEL = 4;
    /// <summary>
    /// One sort key: a selector that returns the key value boxed as object, and a direction that
    /// defaults to ascending.
    /// </summary>
    private class PropertySortInfo
    {
        public PropertySortInfo(System.Func<IDragonElementData, object> property, bool ascending = true)
        {
            Prpoperty = property;
            Ascending = ascending;
        }

        public System.Func<IDragonElementData, object> Prpoperty { get; set; }

        public bool Ascending { get; set; }
    }

    /// <summary>
    /// Keys apply top to bottom, and Name then Weight settle the remaining ties. If Busy() yields a
    /// bool, ascending order puts false before true, because Comparer&lt;bool&gt;.Default ranks
    /// false lower.
    /// </summary>
    private static readonly List<PropertySortInfo> BreedingSortOrder = new List<PropertySortInfo>
    {
        new PropertySortInfo(data => data.LevelMatchForBreed()),
        new PropertySortInfo(data => data.Busy()),
        new PropertySortInfo(data => GetDefaultEssence(data)),
        new PropertySortInfo(data => data.Rarity),
        new PropertySortInfo(data => GetPerkPoints(data, "rare_selection")),
        new PropertySortInfo(data => GetPerkPoints(data, "breed_time")),
        new PropertySortInfo(data => data.Level),
        new PropertySortInfo(data => data.Name),
        new PropertySortInfo(data => data.Weight)
    };

    private static readonly List<PropertySortInfo> MagiclabSortOrder = new List<PropertySortInfo>
    {
        new PropertySortInfo(data => data.LevelMatchForSpray()),
        new PropertySortInfo(data => data.Busy()),
        new PropertySortInfo(data => data.Rarity),
        new PropertySortInfo(data => GetPerkPoints(data, "double_essence_chance")),
        new PropertySortInfo(data => GetPerkPoints(data, "rare_essence")),
        new PropertySortInfo(data => GetPerkPoints(data, "essence_bonus")),
        new PropertySortInfo(data => GetDefaultEssence(data)),
        new PropertySortInfo(data => data.Level),
        new PropertySortInfo(data => data.Name),
        new PropertySortInfo(data => data.Weight)
    };

    /// <summary>
    /// Selected is sorted descending, so if it is a bool, true items come first; Rank, Level and
    /// Rarity also put higher values first.
    /// </summary>
    private static readonly List<PropertySortInfo> BattleSortOrder = new List<PropertySortInfo>
    {
        new PropertySortInfo(data => data.Selected, false),
        new PropertySortInfo(data => data.Busy()),
        new PropertySortInfo(data => data.LevelMatchForBattle()),
        new PropertySortInfo(data => data.Rank, false),
        new PropertySortInfo(data => data.Level, false),
        new PropertySortInfo(data => data.Rarity, false),
        new PropertySortInfo(data => GetDefaultEssence(data)),
        new PropertySortInfo(data => data.Name),
        new PropertySortInfo(data => data.Weight)
    };

    private static readonly List<PropertySortInfo> TrainingCenterSortOrder = new List<PropertySortInfo>
    {
        new PropertySortInfo(data => data.Busy()),
        new PropertySortInfo(data => data.LevelMatchForTrayning()),
        new PropertySortInfo(data => data.Rank, false),
        new PropertySortInfo(data => data.Level, false),
        new PropertySortInfo(data => data.Rarity, false),
        new PropertySortInfo(data => GetDefaultEssence(data)),
        new PropertySortInfo(data => data.Name),
        new PropertySortInfo(data => data.Weight)
    };

    private static readonly List<PropertySortInfo> EvolutionTempleSortOrder = new List<PropertySortInfo>
    {
        new PropertySortInfo(data => data.Busy()),
        new PropertySortInfo(data => data.LevelMatchForEvolution()),
        new PropertySortInfo(data => data.Level, false),
        new PropertySortInfo(data => data.Rank, false),
        new PropertySortInfo(data => data.Rarity, false),
        new PropertySortInfo(data => GetDefaultEssence(data)),
        new PropertySortInfo(data => data.Name),
        new PropertySortInfo(data => data.Weight)
    };

    private static readonly List<PropertySortInfo> QuestChestSortOrder = new List<PropertySortInfo>
    {
        new PropertySortInfo(data => data.Busy()),
        new PropertySortInfo(data => data.Level),
        new PropertySortInfo(data => data.Rarity),
        new PropertySortInfo(data => data.Name),
        new PropertySortInfo(data => data.Weight)
    };


    private static readonly List<PropertySortInfo> CleanObstacleSortOrder = new List<PropertySortInfo>
    {
        new PropertySortInfo(data => data.Busy()),
        new PropertySortInfo(data => GetPerkPoints(data, "obstacle_speed")),
        new PropertySortInfo(data => data.Level),
        new PropertySortInfo(data => data.Rarity),
        new PropertySortInfo(data => data.Name),
        new PropertySortInfo(data => data.Weight)
    };

    private static readonly List<PropertySortInfo> WearArmorSortOrder = new List<PropertySortInfo>
    {
        new PropertySortInfo(data => data.Busy()),
        new PropertySortInfo(data => data.Rank, false),
        new PropertySortInfo(data => data.Level, false),
        new PropertySortInfo(data => data.Rarity, false),
        new PropertySortInfo(data => data.Name),
        new PropertySortInfo(data => data.Weight)
    };

    /// <summary>
    /// This list has no Weight key, so two items with equal Level, Rank and Name compare as 0 and
    /// their relative order is left to the sort algorithm.
    /// </summary>
    private static readonly List<PropertySortInfo> DragonPopulationSortOrder = new List<PropertySortInfo>
    {
        new PropertySortInfo(data => data.Level, false),
        new PropertySortInfo(data => data.Rank, false),
        new PropertySortInfo(data => data.Name),
    };

    /// <summary>
    /// Library order ends with the highest element mask, descending, before the Name and Weight
    /// tie-breakers.
    /// </summary>
    private static readonly List<PropertySortInfo> LibrarySortOrder = new List<PropertySortInfo>
    {
        new PropertySortInfo(data => data.Busy()),
        new PropertySortInfo(data => data.Rarity, false),
        new PropertySortInfo(data => data.Level, false),
        new PropertySortInfo(data => data.Rank, false),
        new PropertySortInfo(data => GetHighesEssence(data), false),
        new PropertySortInfo(data => data.Name),
        new PropertySortInfo(data => data.Weight)
    };

    /// <summary>
    /// Select is lazy, so FirstOrDefault stops evaluating keys at the first non-zero result; if
    /// every key ties, or the list is empty, the default 0 is returned. Example with
    /// QuestChestSortOrder: Busy equal gives 0, then Level 5 versus 3 gives a positive value, and
    /// Rarity is never read.
    /// </summary>
    private static int CompareInernal(IDragonElementData dataA, IDragonElementData dataB, IEnumerable<PropertySortInfo> sortedProps)
    {
        return sortedProps.Select(a => CompareProperty(a, dataA, dataB)).FirstOrDefault(b => b != 0);
    }

    private static int CompareProperty(PropertySortInfo property, IDragonElementData dataA, IDragonElementData dataB)
    {
        // Both selectors run on every comparison, so an expensive key such as a perk lookup is
        // repeated each time the sort compares a pair.
        object propA = property.Prpoperty(dataA);
        object propB = property.Prpoperty(dataB);

        // The comparer is chosen from the first item's key value alone, so the key must not be
        // null and the second value must be of a type that comparer accepts.
        System.Type type = propA.GetType();
        IComparer comparer = GetComparer(type);

        // Comparers may return any magnitude, not just ±1; multiplying by -1 only flips the sign.
        // Example: ints 3 versus 7 give a negative value ascending and a positive value
        // descending.
        return comparer.Compare(propA, propB) * (property.Ascending ? 1 : -1);
    }

    /// <summary>
    /// int, string and bool get typed comparers. Any other key type falls back to Comparer.Default,
    /// which needs the value to implement IComparable.
    /// </summary>
    private static IComparer GetComparer(System.Type type)
    {
        if (type == typeof(int))
        {
            return Comparer<int>.Default;
        }
        if (type == typeof(string))
        {
            // Names compare by the current culture, so the order of names can differ between
            // culture settings.
            return System.StringComparer.CurrentCulture;
        }
        if (type == typeof(bool))
        {
            return Comparer<bool>.Default;
        }

        return Comparer.Default;
    }

    /// <summary>
    /// Each public sort method matches the Comparison&lt;IDragonElementData&gt; shape, so it can be
    /// passed directly to List&lt;T&gt;.Sort; all of them differ only in which key list they use.
    /// </summary>
    public static int BreedingDragonSort(IDragonElementData dataA, IDragonElementData dataB)
    {
        return CompareInernal(dataA, dataB, BreedingSortOrder);
    }

    public static int MagicLabDragonSort(IDragonElementData dmdA, IDragonElementData dmdB)
    {
        return CompareInernal(dmdA, dmdB, MagiclabSortOrder);
    }

    public static int TrainingCenterDragonSort(IDragonElementData dmdA, IDragonElementData dmdB)
    {
        return CompareInernal(dmdA, dmdB, TrainingCenterSortOrder);
    }

    public static int EvolutionTempleDragonSort(IDragonElementData dmdA, IDragonElementData dmdB)
    {
        return CompareInernal(dmdA, dmdB, EvolutionTempleSortOrder);
    }
    public static int QuestChestDragonSort(IDragonElementData dmdA, IDragonElementData dmdB)
    {
        return CompareInernal(dmdA, dmdB, QuestChestSortOrder);
    }
    public static int BattleDragonSort(IDragonElementData dmdA, IDragonElementData dmdB)
    {
        return CompareInernal(dmdA, dmdB, BattleSortOrder);
    }
    public static int CleanObstacleDragonSort(IDragonElementData dmdA, IDragonElementData dmdB)
    {
        return CompareInernal(dmdA, dmdB, CleanObstacleSortOrder);
    }
    public static int WearArmorDragonSort(IDragonElementData dmdA, IDragonElementData dmdB)
    {
        return CompareInernal(dmdA, dmdB, WearArmorSortOrder);
    }
    public static int DragonPopulationSort(IDragonElementData dmdA, IDragonElementData dmdB)
    {
        return CompareInernal(dmdA, dmdB, DragonPopulationSortOrder);
    }
    public static int LibraryDragonSort(IDragonElementData dmdA, IDragonElementData dmdB)
    {
        return CompareInernal(dmdA, dmdB, LibrarySortOrder);
    }

    /// <summary>
    /// Finds the element whose BitMask equals ToolHelper.GetFirstBit of the item's Elements mask
    /// and returns that element's position in ElementsHelper.Elements. Items are therefore ordered
    /// by list position, not by mask value.
    /// </summary>
    private static int GetDefaultEssence(IDragonElementData data)
    {
        return ElementsHelper.Elements.IndexOf(ElementsHelper.Elements.Find(_elem => _elem.BitMask == ToolHelper.GetFirstBit(data.Elements)));
    }

    /// <summary>
    /// Returns the largest element mask that is numerically ≤ the item's Elements value; this is a
    /// numeric comparison, not a bit test. Example: with masks 1, 2, 4 and 8 and Elements 6, the
    /// candidates are 1, 2 and 4, so the result is 4. If no mask qualifies, Max runs over an empty
    /// sequence and throws.
    /// </summary>
    private static int GetHighesEssence(IDragonElementData data)
    {
        return ElementsHelper.Elements.Where(a => a.BitMask <= data.Elements).Max(a => a.BitMask);
    }

    private static int GetPerkPoints(IDragonElementData data, string perkName)
    {
        // Uses the first perk whose Id matches; an item without the perk scores 0, so ascending
        // keys place it with the lowest perk values.
        PerkDefinition perk = data.Perks.Find(x => x.Id == perkName);
        return perk == null ? 0 : perk.Value;
    }
}
