// The game's IServiceExecutor: runs a CustomService call through the IServiceCenter (a name from
// the server is mapped by its Message attribute) and hands the replies of its subscribed services on.
using System;
using System.Collections.Generic;
using Guilds.Models;

public class ServiceExecutor : ServiceBase, IServiceExecutor
{
    private const int GuildInfosCacheSize = 50;

    private readonly HashSet<CustomService> _blocked = new HashSet<CustomService>();
    private readonly CacheStorage1<GuildInfo> _guildInfosCache = new CacheStorage1<GuildInfo>(GuildInfosCacheSize);

    public event Action<AJSValue> OnPlayerInfoReceived;
    // No CustomService of this version answers these: they never fire.
    public event Action<GuildInfoResponse> OnGuildInfoReceived { add { } remove { } }
    public event Action<AJSValue> OnLeaderboardsReceived { add { } remove { } }
    public event Action<AJSValue> OnTournamentTopReceived { add { } remove { } }
    public event Action<GetHybridUsersResponse> OnHybridIdReceived { add { } remove { } }
    public event Action OnLeagueReceived { add { } remove { } }

    public CacheStorage1<GuildInfo> GuildInfosCache
    {
        get { return _guildInfosCache; }
    }

    /// <summary>
    /// The old boot's call: from here on this executor is the container's IServiceExecutor, the one
    /// the container-based callers reach.
    /// </summary>
    public void Init(ISharedController sharedController, IPlayerModel playerModel)
    {
        Locator.Services = this;
    }

    public AServiceCall Execute(string serviceId, object _params)
    {
        return Execute(MessageAttribute.GetEnumByMessage<CustomService>(serviceId), _params);
    }

    /// <summary>Null while the service is blocked.</summary>
    public AServiceCall Execute(CustomService serviceId, object _params)
    {
        if (_blocked.Contains(serviceId))
        {
            DebugLogs.D.Log("Request", "Service is blocked: " + serviceId);
            return null;
        }
        AServiceCall call = Use<IServiceCenter>().GetServiceCall(serviceId);
        if (serviceId == CustomService.PlayerInfo)
            call.OnComplete += PlayerInfoCallComplete;
        call.Call(_params);
        return call;
    }

    private void PlayerInfoCallComplete(ATask task)
    {
        task.OnComplete -= PlayerInfoCallComplete;
        if (OnPlayerInfoReceived != null)
            OnPlayerInfoReceived(((AServiceCall)task).Data);
    }

    public void ProcessUnusedServices(IEnumerable<UnusedServiceData> unusedServices)
    {
        foreach (UnusedServiceData service in unusedServices)
            Execute(service.ServiceId, service.Params);
    }

    public void BlockService(CustomService service)
    {
        _blocked.Add(service);
    }

    public void UnblockService(CustomService service)
    {
        _blocked.Remove(service);
    }

    /// <summary>The guilds of the reply, which also go into the cache.</summary>
    public GuildInfoResponse ParseGuildInfoResponse(AJSValue serverResponse)
    {
        GuildInfoResponse response = new GuildInfoResponse { Guilds = ParseGuilds(serverResponse) };
        foreach (KeyValuePair<string, GuildInfo> guild in response.Guilds)
            _guildInfosCache.TryAddToCache(guild.Key, guild.Value);
        return response;
    }

    /// <summary>{guild_id: guild} to the parsed guilds by id.</summary>
    public Dictionary<string, GuildInfo> ParseGuilds(AJSValue serverResponse)
    {
        Dictionary<string, GuildInfo> guilds = new Dictionary<string, GuildInfo>();
        Parsing.IModelParser parser = Use<Parsing.IModelParser>();
        foreach (string id in serverResponse.GetPropertyNames())
            guilds[id] = parser.Parse<GuildInfo>(serverResponse[id]);
        return guilds;
    }

    public void Reset()
    {
        _blocked.Clear();
        _guildInfosCache.ClearCache();
    }

    public class GuildInfoResponse
    {
        public Dictionary<string, GuildInfo> Guilds;
    }

    public class GetHybridUsersResponse
    {
        public Dictionary<string, string> HybridIds;
    }
}
