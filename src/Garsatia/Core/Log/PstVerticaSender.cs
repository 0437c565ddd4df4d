// Vertica pst sender: writes its events to the log.
namespace Garsatia.Core.Log
{
    public class PstVerticaSender : VerticaLogSender
    {
        public PstVerticaSender() : base("pst", UserEventType.pst)
        {
        }
    }
}
