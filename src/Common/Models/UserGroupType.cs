/*
 * Two user group kinds; AbGroup is the zero default.
 */
namespace Common.Models
{
    public enum UserGroupType
    {
        AbGroup,
        ClawGroup
    }
}
