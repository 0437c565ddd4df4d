using Guilds.Models;
using Newtonsoft.Json;

/// <summary>
/// Interface to provide guild functionality.
/// </summary>
public interface IGuildService : IServiceBase, IModelService
{
    /// <summary>
    /// Both calls return void, so results must arrive by another route.
    /// </summary>
    void SearchGuild(string name, GuildHouse.GuildSearchOptions options);
    void GetGuildsTop();
}
