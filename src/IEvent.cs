/// <summary>
/// An event published through the IEventDispatcher; subscribers pick events by their type.
/// </summary>
public interface IEvent
{
}
