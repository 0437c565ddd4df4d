// LibraryUpgrade: one entry of a dragon's library_upgrades ({Level, WisdomPoints}) and the level definition it goes to next.
using GameData.Definitions.LibraryUpgradesDefinition;
using Guilds.Attributes;
using Parsing;

namespace LibraryUpgrades.Models
{
    public class LibraryUpgrade : INotifyingEntity
    {
        [StateId]
        public LibraryUpgradeParameter Parameter { get; set; }
        public int Level { get; set; }
        public int WisdomPoints { get; set; }

        public int NextLevel
        {
            get { return Level + 1; }
        }

        public bool IsMaxLevelReached
        {
            get { return NextLevelDef == null || NextLevelDef.Id != NextLevel; }
        }

        // At the top level (no next level) the top level's own definition answers, so the view model's getters read it.
        public LibraryUpgradeLevelDefinition NextLevelDef
        {
            get
            {
                LibraryUpgradeParameterDefinition parameter;
                LibraryUpgradeLevelDefinition level;
                if (!Locator.Def.LibraryUpgrades.Parameters.TryGetValue(Parameter, out parameter)
                    || !parameter.Levels.TryGetValue(NextLevel, out level) && !parameter.Levels.TryGetValue(Level, out level))
                    return null;
                return level;
            }
        }
    }
}
