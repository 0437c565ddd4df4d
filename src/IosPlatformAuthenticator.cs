/*
 * The iOS authenticator logs and then hands authentication straight to the shared social flow. It
 * returns its own NewWorldLocalaKey value.
 */
using UnityEngine;
using Garsatia.Core;
using Garsatia.Core.Services.Social.Strategies;

public class IosPlatformAuthenticator : SocialPlatformAuthenticator
{
	public IosPlatformAuthenticator (IdStorage keyStorage, IServiceContainer container) : base (keyStorage, container)
	{
	}

	#region implemented abstract members of SocialPlatformAuthenticator

	protected override string NewWorldLocalaKey {
		get {
			return "new_world";
		}
	}

	public override void AuthenticateInSocialNetwork (bool skipAuthentication)
	{
		DebugLogs.D.Log("Social", "IosPlatformAuthenticator | Authenticate");
		// The skip flag is forwarded unchanged. Nothing platform-specific runs here besides the
		// log.
		base.AuthenticateInSocialNetwork (skipAuthentication);
	}
	#endregion
}
