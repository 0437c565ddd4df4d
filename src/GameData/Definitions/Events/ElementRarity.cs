/*
 * Three rarity tiers, Low 0 to Top 2, marked with EnumInt.
 */
using Parsing.Attributes;

namespace GameData.Definitions.Events
{
    [EnumInt]
    public enum ElementRarity
    {
        Low = 0,
        Middle = 1,
        Top = 2
    }
}
