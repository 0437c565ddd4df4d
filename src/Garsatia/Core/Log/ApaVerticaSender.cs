// Vertica apa sender: writes its events to the log.
namespace Garsatia.Core.Log
{
    public class ApaVerticaSender : VerticaLogSender
    {
        public ApaVerticaSender() : base("apa", UserEventType.apa)
        {
        }
    }
}
