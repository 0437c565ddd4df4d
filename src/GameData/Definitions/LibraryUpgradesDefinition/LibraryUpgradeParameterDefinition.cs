/*
 * Ties one LibraryUpgradeParameter, marked by StateId, to its level definitions keyed by integer
 * level id. The dictionary starts null until assigned.
 */
using System.Collections.Generic;
using GameData.Definitions.LibraryUpgradesDefinition;
using Parsing;
using Guilds.Attributes;

namespace GameData.Definitions.LibraryUpgradesDefinition
{
    public class LibraryUpgradeParameterDefinition : INotifyingEntity
    {
        [StateId]
		public LibraryUpgradeParameter Parameter { get; set; }
        public Dictionary<int, LibraryUpgradeLevelDefinition> Levels { get; set; }
    }
}
