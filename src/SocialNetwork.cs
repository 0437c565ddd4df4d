/*
 * Closed set of social network descriptors, each pairing a code with the IdType slot its session
 * uses and optional authenticator and avatar loader types. The private constructor means only
 * these static instances exist.
 */
using System;

public class SocialNetwork
{
    public readonly string Code;
    public readonly IdType SocialType;
    public readonly Type AuthenticatorType;
    public readonly Type AvatarLoaderType;
    public readonly string SocialImage;
    public readonly bool IsLocal;
    /// <summary>
    /// AMAZON, GC, GGS and WP share the GAME_CENTER slot, and NONE shares FACEBOOK with FB, so
    /// networks in the same slot share one session in IdStorage.
    /// </summary>
    public static readonly SocialNetwork AMAZON = new SocialNetwork("AMAZON", IdType.GAME_CENTER, typeof(AmazonPlatformAuthenticator), typeof(GoogleAvatarLoader), null, false);
    /// <summary>
    /// A null AuthenticatorType, as for DEV, DW and NONE, keeps a network out of the authentication
    /// queue.
    /// </summary>
    public static readonly SocialNetwork DEV = new SocialNetwork("DEV", IdType.DEVICE_ID, null, null, null, true);
    public static readonly SocialNetwork DW = new SocialNetwork("DW", IdType.DRAGONS_WORLD, null, typeof(FacebookAvatarLoader), "icon_storage_0", true);
    public static readonly SocialNetwork FB = new SocialNetwork("FB", IdType.FACEBOOK, typeof(FacebookPlatformAuthenticator), typeof(FacebookAvatarLoader), "icon_facebook_48", false);
    public static readonly SocialNetwork GC = new SocialNetwork("GC", IdType.GAME_CENTER, typeof(IosPlatformAuthenticator), typeof(GCAvatarLoader), "icon_gamecenter_48", false);
    public static readonly SocialNetwork GGS = new SocialNetwork("GGS", IdType.GAME_CENTER, typeof(AndroidPlatformAuthenticator), typeof(GoogleAvatarLoader), "icon_googleplus_48", false);
    public static readonly SocialNetwork NONE = new SocialNetwork("NONE", IdType.FACEBOOK, null, null, null, true);
    public static readonly SocialNetwork WP = new SocialNetwork("WP", IdType.GAME_CENTER, typeof(WpPlatformAuthenticator), typeof(WpAvatarLoader), "icon_windows_48", false);

    private SocialNetwork(string code, IdType socialType, Type authenticatorType, Type avatarLoaderType, string socialImage, bool isLocal)
    {
        this.Code = code;
        this.SocialImage = socialImage;
        this.AuthenticatorType = authenticatorType;
        this.AvatarLoaderType = avatarLoaderType;
        this.SocialType = socialType;
        this.IsLocal = isLocal;
    }

    public override string ToString() => 
        this.Code;
}
