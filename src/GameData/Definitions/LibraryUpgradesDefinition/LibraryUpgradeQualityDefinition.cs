/*
 * Holds one upgrade quality, marked by StateId: its normal success chance, a separate chance used
 * during events, and its currency cost.
 */
using Common.Models;
using GameData.Definitions.LibraryUpgradesDefinition;
using Parsing;
using Guilds.Attributes;

namespace GameData.Definitions.LibraryUpgradesDefinition
{
    public class LibraryUpgradeQualityDefinition : INotifyingEntity
    {
        [StateId]
		public LibraryUpgradeQuality Quality { get; set; }

        public float SuccessChance { get; set; }
		public float SuccessChanceDuringEvent { get; set; }
        public GameCurrency Cost { get; set; }
    }
}
