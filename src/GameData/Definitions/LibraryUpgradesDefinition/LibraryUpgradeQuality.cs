/*
 * Upgrade quality levels with explicit values Simple 0 and Splendid 1.
 */
namespace GameData.Definitions.LibraryUpgradesDefinition
{
    public enum LibraryUpgradeQuality
    {
        Simple = 0,
        Splendid = 1
    }
}
