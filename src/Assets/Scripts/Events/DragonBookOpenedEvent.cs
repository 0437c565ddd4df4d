// DragonBookOpenedEvent: a marker event with no payload, published when the dragon book (token dialog) opens.
namespace Assets.Scripts.Events
{
    public class DragonBookOpenedEvent : IEvent
    {
    }
}
