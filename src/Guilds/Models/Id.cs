/*
 * Internal identifier contract whose value is read as an int.
 */
namespace Guilds.Models
{
    internal interface Id
    {
        int GetValue();
    }
}
