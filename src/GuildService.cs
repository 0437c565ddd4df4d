// Guild directory service: asks the config's guild routes (search, top list,
// guild info) and puts the guilds found into the guild model: search results into GuildHouse, the top
// list into GuildsGlobalTop. It keeps each guild as the directory gave it for the entry commands.
using System;
using System.Collections.Generic;
using System.Linq;
using Guilds.Models;
using Newtonsoft.Json;
using Parsing;

public class GuildService : ServiceBase, IGuildService
{
    private readonly Dictionary<string, AJSValue> _stored = new Dictionary<string, AJSValue>();

    /// <summary>The guild as the directory last gave it, in the shared logic's form; null if never seen.</summary>
    public object StoredGuild(string guildId)
    {
        AJSValue guild;
        return guildId != null && _stored.TryGetValue(guildId, out guild) ? HaxeHelper.CopyObject(HaxeHelper.ToHaxe(guild)) : null;
    }

    public void SearchGuild(string name, GuildHouse.GuildSearchOptions options)
    {
        GuildHouse house = Use<IDataCenter>().Guild.GuildHouse;
        Use<IModelParser>().SetProperty(house, p => p.GuildSearchFinished, false);
        string query = JsonConvert.SerializeObject(new
        {
            options.MinMembersCount, options.MaxMembersCount, options.MinLevelToJoin, options.OnlyAccessible,
            GuildTypes = (options.GuildTypes ?? new List<GuildType>()).Select(t => (int)t).ToList()
        });
        Load(Use<IConfig>().FindGuildURL, new Dictionary<string, string> { { "name", name ?? "" }, { "options", query } }, guilds =>
        {
            Use<IModelParser>().ClearDictionary(house, p => p.GuildSearchResults);
            Use<IModelParser>().FillDictionary(house, p => p.GuildSearchResults, guilds);
            Use<IModelParser>().SetProperty(house, p => p.GuildSearchFinished, true);
        });
    }

    public void GetGuildsTop()
    {
        GuildModel model = Use<IDataCenter>().Guild;
        Use<IModelParser>().SetProperty(model, p => p.IsGlobalTopReady, false);
        Load(Use<IConfig>().GuildsTopUrl, new Dictionary<string, string>(), guilds =>
        {
            Use<IModelParser>().ClearDictionary(model, p => p.GuildsGlobalTop);
            Use<IModelParser>().FillDictionary(model, p => p.GuildsGlobalTop, guilds);
            Use<IModelParser>().SetProperty(model, p => p.IsGlobalTopReady, true);
        });
    }

    /// <summary>The guilds of the given ids, as GuildInfo, to the callback.</summary>
    public void GetGuildInfos(IEnumerable<string> ids, Action<Dictionary<string, GuildInfo>> done)
    {
        Load(Use<IConfig>().GetGuildInfoURL, new Dictionary<string, string> { { "ids", JsonConvert.SerializeObject(ids.ToList()) } }, done);
    }

    private void Load(string url, Dictionary<string, string> args, Action<Dictionary<string, GuildInfo>> done)
    {
        var loader = new JSONLoader(Use<IConfig>().Factory);
        loader.OnComplete += l =>
        {
            AJSValue data = loader.Data;
            foreach (string id in data.GetPropertyNames())
                _stored[id] = data.GetProperty(id);
            done(Use<IModelParser>().Parse<Dictionary<string, GuildInfo>>(data));
        };
        loader.OnError += l => DebugLogs.D.LogError((object)"Guilds", (object)("Guild directory request failed: " + url));
        loader.Load(new JsonGameRequest(url, args, Container).ToWebRequest(), "guilds");
    }
}
