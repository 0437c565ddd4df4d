// Play Games local user: nobody is signed in (see LocalUser).
public class LocalUserAndroid : LocalUser
{
	public LocalUserAndroid(IServiceContainer container) : base(container)
	{
		// Nothing on the platform side to start: no account is signed in.
	}

	protected override SocialNetwork PlatformNetwork { get { return SocialNetwork.GGS; } }
}
