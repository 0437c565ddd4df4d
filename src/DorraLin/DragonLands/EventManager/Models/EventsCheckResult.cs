// Event check result: for each event type of the definitions, whether it can start and whether it is active.
using System.Collections.Generic;

namespace DorraLin.DragonLands.EventManager.Models
{
    public class EventsCheckResult
    {
        public Dictionary<string, bool> CanStartEvents { get; set; }
        public Dictionary<string, bool> ActiveEvents { get; set; }
    }
}
