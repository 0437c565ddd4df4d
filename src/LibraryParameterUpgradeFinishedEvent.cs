/// <summary>
/// Empty IEvent type; it carries no data, so only its type identifies it.
/// </summary>
public class LibraryParameterUpgradeFinishedEvent : IEvent
{
}
