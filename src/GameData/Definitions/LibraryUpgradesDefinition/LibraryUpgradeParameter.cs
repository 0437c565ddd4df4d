/*
 * Stats that a library upgrade targets; attack is the zero default, health the other.
 */
namespace GameData.Definitions.LibraryUpgradesDefinition
{
    public enum LibraryUpgradeParameter
    {
        LibraryUpgradeAttack,
        LibraryUpgradeHealth,
    }
}
