// The game's IServiceFactory: the service call class for each CustomService (Payment, AdReward,
// PlayerInfo and Leaderboard as generic calls on their routes).
public class ServiceFactory : ServiceBase, IServiceFactory
{
    public AServiceCall GetServiceCall(CustomService serviceId)
    {
        IConfig config = Use<IConfig>();
        switch (serviceId)
        {
            case CustomService.Payment:
                return new PaymentServiceCall(Container);
            case CustomService.AdReward:
                return new AdRewardServiceCall(Container);
            case CustomService.PlayerInfo:
                return new CommonServiceCall(serviceId, config.GetRouteURL(config.PlayerInfoRoute), Container);
            case CustomService.Leaderboard:
                return new CommonServiceCall(serviceId, config.GetRouteURL(config.LeaderboardRoute), Container);
        }
        return null;
    }
}
