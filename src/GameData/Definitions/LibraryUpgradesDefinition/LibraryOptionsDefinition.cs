/*
 * Holds two library option thresholds, the minimum level and minimum evolution, as settable
 * integers.
 */
using GameData.Definitions.LibraryUpgradesDefinition;
using Parsing;

namespace GameData.Definitions.LibraryUpgradesDefinition
{
    public class LibraryOptionsDefinition : INotifyingEntity
    {
        public int MinLevel { get; set; }
        public int MinEvolution { get; set; }
    }
}
