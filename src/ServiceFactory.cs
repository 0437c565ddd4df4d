// The game's IServiceFactory: the service call class for each CustomService (Payment, AdReward,
// PlayerInfo as a generic call on the player_info route).
public class ServiceFactory : ServiceBase, IServiceFactory
{
    public AServiceCall GetServiceCall(CustomService serviceId)
    {
        switch (serviceId)
        {
            case CustomService.Payment:
                return new PaymentServiceCall(Container);
            case CustomService.AdReward:
                return new AdRewardServiceCall(Container);
            case CustomService.PlayerInfo:
                IConfig config = Use<IConfig>();
                return new CommonServiceCall(serviceId, config.GetRouteURL(config.PlayerInfoRoute), Container);
        }
        return null;
    }
}
