namespace DorraLin.DragonLands.EventManager.Models
{
    /// <summary>Published when the events model has taken a change from the shared logic.</summary>
    public class EventChangedEvent : IEvent
    {
    }
}
