/// <summary>
/// Social network support mode, where the zero default is Disable.
/// </summary>
public enum SocialNetworkSupport
{
	Disable,
	EnableIfSupported,
}
