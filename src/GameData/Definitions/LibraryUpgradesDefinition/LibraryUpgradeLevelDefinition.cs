/*
 * Holds one level of a library upgrade: its StateId-marked Id, safe flag, wisdom point cost and
 * upgrade value, and its display colours and icon. It also keeps a table of quality settings keyed
 * by LibraryUpgradeQuality.
 */
using System.Collections.Generic;
using GameData.Definitions.LibraryUpgradesDefinition;
using Parsing;
using Guilds.Attributes;
using UnityEngine;

namespace GameData.Definitions.LibraryUpgradesDefinition
{
    public class LibraryUpgradeLevelDefinition : INotifyingEntity
    {
        [StateId]
		public int Id { get; set; }
        public bool IsSafe { get; set; }
        public int WisdomPointsCost { get; set; }
        public float UpgradeValue { get; set; }

        public Color Color { get; set; }
        public Color FlameColor { get; set; }
        public string IconName { get; set; }

        /// <summary>
        /// Not created here, so it is null until something assigns it.
        /// </summary>
        public Dictionary<LibraryUpgradeQuality, LibraryUpgradeQualityDefinition> Qualities { get; set; }
    }
}
