/*
 * Cooldown switch whose zero default is Off.
 */
namespace Common.Models
{
    public enum CooldownState
    {
        Off,
        On
    }
}
