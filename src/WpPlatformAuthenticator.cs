// Windows Phone sign-in strategy (Microsoft account): the common platform flow.
using Garsatia.Core.Services.Social.Strategies;

public class WpPlatformAuthenticator : SocialPlatformAuthenticator
{
    public WpPlatformAuthenticator(IdStorage keyStorage, IServiceContainer container)
        : base(keyStorage, container)
    {
    }

    protected override string NewWorldLocalaKey
    {
        get { return "new_world"; }
    }
}
