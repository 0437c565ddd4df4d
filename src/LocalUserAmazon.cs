// Amazon GameCircle local user: nobody is signed in (see LocalUser).
public class LocalUserAmazon : LocalUser
{
	public LocalUserAmazon(IServiceContainer container) : base(container)
	{
		// Nothing on the platform side to start: no account is signed in.
	}

	protected override SocialNetwork PlatformNetwork { get { return SocialNetwork.AMAZON; } }
}
