/// <summary>
/// Four resource origins: FTP, HTTP, Local and CDN, with ordinals 0 to 3.
/// </summary>
public enum ResourcesOrigin
{
	RemoteFTP,
	RemoteHTTP,
	Local,
	RemoteCDN,
}
