/*
 * Alignment with explicit values Horizontal 0 and Vertical 1, marked with EnumInt.
 */
using Parsing.Attributes;

namespace GameData.Definitions.Events
{
    [EnumInt]
    public enum ElementAlignment
    {
        Horizontal = 0,
        Vertical = 1
    }
}
