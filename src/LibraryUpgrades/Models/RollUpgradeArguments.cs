// Library argument class: a level-up roll of a dragon's parameter at a quality.
using Guilds.Models.Services;
using GameData.Definitions.LibraryUpgradesDefinition;

namespace LibraryUpgrades.Models
{
    public class RollUpgradeArguments : ServiceArguments
    {
        public int DragonId { get; set; }
        public LibraryUpgradeParameter Parameter { get; set; }
        public LibraryUpgradeQuality Quality { get; set; }
    }
}
