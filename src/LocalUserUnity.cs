// Editor (develop build) local user: nobody is signed in (see LocalUser).
public class LocalUserUnity : LocalUser
{
	public LocalUserUnity(IServiceContainer container) : base(container)
	{
		// Nothing on the platform side to start: no account is signed in.
	}

	protected override SocialNetwork PlatformNetwork { get { return SocialNetwork.DEV; } }
}
