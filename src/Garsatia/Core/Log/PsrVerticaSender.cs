// Vertica psr sender: writes its events to the log.
namespace Garsatia.Core.Log
{
    public class PsrVerticaSender : VerticaLogSender
    {
        public PsrVerticaSender() : base("psr", UserEventType.psr)
        {
        }
    }
}
