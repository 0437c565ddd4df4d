// General Vertica event sender (every event): writes its events to the log.
namespace Garsatia.Core.Log
{
    public class EvtVerticaSender : VerticaLogSender
    {
        public EvtVerticaSender() : base("evt", null)
        {
        }
    }
}
