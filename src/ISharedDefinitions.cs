/// <summary>
/// Gives access to the shared Definitions object.
/// </summary>
public interface ISharedDefinitions
{
	Definitions GetDefinitions();
}
