/*
 * Library book tiers with explicit values: Simple 0, Rare 1, Unique 2.
 */
namespace GameData.Definitions.LibraryUpgradesDefinition
{
    public enum LibraryBookType
    {
        LibraryBookSimple = 0,
        LibraryBookRare = 1,
        LibraryBookUnique = 2
    }
}
