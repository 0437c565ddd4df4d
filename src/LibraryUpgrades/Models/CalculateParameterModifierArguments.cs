// Library argument class: a dragon's library upgrades and the parameter and grade level to price.
using System.Collections.Generic;
using Guilds.Models.Services;
using GameData.Definitions.LibraryUpgradesDefinition;

namespace LibraryUpgrades.Models
{
    public class CalculateParameterModifierArguments : ServiceArguments
    {
        /// <summary>Parameter key ("library_upgrade_attack") to its upgrade: {Level, WisdomPoints}.</summary>
        public Dictionary<string, object> LibraryUpgrades { get; set; }
        public LibraryUpgradeParameter Parameter { get; set; }
        public int GradeLevel { get; set; }
    }
}
