/*
 * The Android authenticator logs a warning and then hands authentication to the shared social
 * flow. It also returns its own NewWorldLocalaKey value for the new-world case.
 */
using UnityEngine;
using Garsatia.Core;
using Garsatia.Core.Services.Social.Strategies;

public class AndroidPlatformAuthenticator : SocialPlatformAuthenticator
{

	public AndroidPlatformAuthenticator (IdStorage keyStorage, IServiceContainer container)
		: base(keyStorage, container)
	{

	}

	#region implemented abstract members of SocialPlatformAuthenticator
	public override void AuthenticateInSocialNetwork (bool skipAuthentication)
	{
		DebugLogs.D.LogWarning("Social", "AndroidPlatformAuthenticator | Authenticate");
		// The skip flag is passed through unchanged.
		base.AuthenticateInSocialNetwork (skipAuthentication);
	}

	protected override string NewWorldLocalaKey {
		get {
			return "new_world_google_game_services";
		}
	}
	#endregion
}
