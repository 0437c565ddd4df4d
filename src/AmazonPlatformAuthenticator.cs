/*
 * Amazon builds reuse the Android authenticator but use their own new-world key and request a
 * silent sign-in on start.
 */
using UnityEngine;
using Garsatia.Core;
using Garsatia.Core.Services.Social.Strategies;

public class AmazonPlatformAuthenticator : AndroidPlatformAuthenticator
{

	public AmazonPlatformAuthenticator (IdStorage keyStorage, IServiceContainer container)
		: base(keyStorage, container)
	{
	}

	public override void Init ()
	{
		base.Init ();

		// The silent sign-in is requested only after the base initialization has run.
		_container.Use<ISocialUser> ().SilentAuth ();
	}

	protected override string NewWorldLocalaKey {
		get {
			return "new_world_amazon";
		}
	}
}
