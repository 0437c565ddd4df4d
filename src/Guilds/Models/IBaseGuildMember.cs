/*
 * Settable guild membership fields: user id, guild id, role and helps count.
 */
namespace Guilds.Models
{
    public interface IBaseGuildMember
    {
        UserId UserId { get; set; }
        SId<Guild> GuildId { get; set; }
        GuildRole GuildRole { get; set; }
        int HelpsCount { get; set; }
    }
}
