using Parsing.Attributes;

namespace Common.Models
{
    /// <summary>
    /// Member names pass through EnumToLowercase; values are implicit 0 to 7.
    /// </summary>
    [EnumToLowercase]
    public enum ScreenName
    {
        Debug,
        Top,
        Tournament,
        League,
        Friends,
        Guild,
        Map,
        GuildSearch
    }
}
