/*
 * Event object that carries only the integer id of one dragon.
 */
namespace Assets.Scripts.Events
{
    public class DragonHatchedEvent : IEvent
    {
        public int DragonId { get; set; }

        public DragonHatchedEvent(int dragonId)
        {
            DragonId = dragonId;
        }
    }
}
