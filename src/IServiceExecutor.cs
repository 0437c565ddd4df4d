/*
 * Runs custom server services by enum or string id, returning an AServiceCall, and can block or
 * unblock services. Player info, guild, leaderboard, tournament top, hybrid id and league replies
 * arrive through events, with guild parsing helpers and a guild info cache.
 */
using System;
using System.Collections.Generic;
using Common.Models;
using Guilds.Models;

public interface IServiceExecutor : IServiceBase, IResettable {
    CacheStorage1<GuildInfo> GuildInfosCache { get; }
    AServiceCall Execute(CustomService serviceId, object _params);
    AServiceCall Execute(string serviceId, object _params);
    void ProcessUnusedServices(IEnumerable<UnusedServiceData> unusedServices);
    event Action<AJSValue> OnPlayerInfoReceived;
    event Action<ServiceExecutor.GuildInfoResponse> OnGuildInfoReceived;
    event Action<AJSValue> OnLeaderboardsReceived;
    event Action<AJSValue> OnTournamentTopReceived;
    event Action<ServiceExecutor.GetHybridUsersResponse> OnHybridIdReceived;
    event Action OnLeagueReceived;
    void BlockService(CustomService service);
    void UnblockService(CustomService service);
    ServiceExecutor.GuildInfoResponse ParseGuildInfoResponse(AJSValue serverResponse);
    Dictionary<string, GuildInfo> ParseGuilds(AJSValue serverResponse);
}
