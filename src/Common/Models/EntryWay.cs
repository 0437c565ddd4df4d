/*
 * Entry ways, marked with EnumToLowercase; Self is the zero default.
 */
using Parsing.Attributes;

namespace Common.Models
{
    [EnumToLowercase]
    public enum EntryWay
    {
        Self,
        Invite,
        Request
    }
}
