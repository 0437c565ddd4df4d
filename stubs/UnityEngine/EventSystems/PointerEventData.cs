// Stand-in for the Unity engine: a pointer event (where, how many clicks).
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
            this.eventSystem = eventSystem;
        }

        public EventSystem eventSystem { get; private set; }
        public Vector2 position { get; set; }
        public int clickCount { get; set; }
    }
}
