/// <summary>
/// Two remote resource providers; WWWUnity is the zero default.
/// </summary>
public enum RemoteResourcesProvider
{
	WWWUnity,
	Uniweb,
}
