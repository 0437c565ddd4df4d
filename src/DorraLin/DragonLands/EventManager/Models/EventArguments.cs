// Event manager argument class: the event type to start, end or check (Time is stamped when sent).
using Guilds.Models.Services;
using GameData.Definitions.EventManager;

namespace DorraLin.DragonLands.EventManager.Models
{
    public class EventArguments : ServiceArguments
    {
        public EventArguments(EventTypes eventType)
        {
            EventType = eventType;
        }

        public EventTypes EventType { get; set; }
    }
}
