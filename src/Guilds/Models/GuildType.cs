/*
 * Guild entry policies marked with EnumInt, with implicit values Open 0, ByRequest 1 and Closed 2,
 * and a Message key on each.
 */
using Parsing;
using Parsing.Attributes;

namespace Guilds.Models
{
    [EnumInt]
    public enum GuildType
    {
        [Message("guilds_type_open")]
        Open,
        [Message("guild_type_byrequest")]
        ByRequest,
        [Message("guilds_type_closed")]
        Closed
    }
}
