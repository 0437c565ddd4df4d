// Stand-in for the game's Play Games local user: nobody is signed in (see LocalUser).
public class LocalUserAndroid : LocalUser
{
	public LocalUserAndroid(IServiceContainer container)
	{
		// Nothing on the platform side to start: no account is signed in.
	}

	protected override string PlatformCode { get { return "GGS"; } }
}
