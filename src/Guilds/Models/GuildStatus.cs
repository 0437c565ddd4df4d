/*
 * Guild lifecycle states with explicit values 0 to 2, marked with EnumInt.
 */
using Parsing.Attributes;

namespace Guilds.Models
{
    [EnumInt]
    public enum GuildStatus
    {
        Active = 0,
        Inactive = 1,
        Removed = 2
    }
}
