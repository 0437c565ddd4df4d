// Vertica inr sender: writes its events to the log.
namespace Garsatia.Core.Log
{
    public class InrVerticaSender : VerticaLogSender
    {
        public InrVerticaSender() : base("inr", UserEventType.inr)
        {
        }
    }
}
