// The game's result of checking the Play Games invite gifts: the gifts taken and the per-day and
// per-user limit warnings they raised.
using System.Collections.Generic;

namespace Garsatia.SocialManagement
{
    public class GiftCheckResult
    {
        public Dictionary<string, string> Gifts { get; set; }
        public bool GiftCounterWarning { get; set; }
        public bool GiftTimerWarning { get; set; }
    }
}
